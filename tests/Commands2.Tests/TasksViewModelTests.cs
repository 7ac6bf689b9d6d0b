/*
 * Each test builds its own TasksViewModel or DataContext and talks to the same server database, so
 * tests that change data first add a task of their own rather than rely on seeded rows. The
 * helpers at the end wrap Load and SubmitChanges with null callbacks and return plain arrays. To
 * make the server refuse a change, a test deletes a row through a second DataContext while the
 * first one still holds it.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Commands2.Core;
using Commands2.ViewModels;
using Commands2.Web;
using Commands2.Web.Services;
using Xunit;

namespace Commands2.Tests
{
    /// <summary>
    /// The client's jobs, through TasksViewModel and DataContext over HTTP to the server that the
    /// test command starts.
    /// </summary>
    public class TasksViewModelTests
    {
        [Fact]
        public void CategoriesLoadWhenTheViewModelIsMade()
        {
            var viewModel = new TasksViewModel();

            // Sorting by ID and comparing with Enum.GetNames ties each category to its enum
            // member's position: the first name must have the lowest ID, and the next line pins
            // the IDs to 1 through 6.
            Assert.Equal(Enum.GetNames(typeof(TaskCategoryEnum)), viewModel.TaskCategories.OrderBy(c => c.ID).Select(c => c.Name));
            Assert.Equal(new long[] { 1, 2, 3, 4, 5, 6 }, viewModel.TaskCategories.Select(c => c.ID).OrderBy(id => id));
            Assert.True(viewModel.ShowSelectMessage);
        }

        [Fact]
        public void ChoosingACategoryLoadsItsTasksAndSetsTheFlags()
        {
            var viewModel = new TasksViewModel();

            viewModel.SelectedTaskCategory = viewModel.TaskCategories.Single(c => c.ID == (long)TaskCategoryEnum.Inbox);

            Assert.Contains(viewModel.Tasks, t => t.Name == "Sort the mail");
            // Inbox has ID 1, so every task loaded for it carries TaskCategoryID 1, and moving to
            // Inbox is unavailable because the tasks are already there.
            Assert.All(viewModel.Tasks, t => Assert.Equal(1, t.TaskCategoryID));
            Assert.False(viewModel.ShowSelectMessage);
            Assert.False(viewModel.ShowNoTasksMessage);
            Assert.True(viewModel.ShowGridView);
            Assert.False(viewModel.IsMoveToInboxCommandAvailable);
            Assert.True(viewModel.IsMoveToActionsCommandAvailable && viewModel.IsMoveToReferenceCommandAvailable);
        }

        [Fact]
        public void AnUnknownCategoryGivesNoTasks()
        {
            var viewModel = new TasksViewModel();

            viewModel.SelectedTaskCategory = new TaskCategory { ID = 99, Name = "Unknown" };

            Assert.Empty(viewModel.Tasks);
            Assert.True(viewModel.ShowNoTasksMessage);
            Assert.False(viewModel.ShowGridView);
        }

        [Fact]
        public void MovingATaskStoresItsNewCategoryAndDropsItFromTheList()
        {
            var viewModel = new TasksViewModel();
            viewModel.SelectedTaskCategory = viewModel.TaskCategories.Single(c => c.ID == (long)TaskCategoryEnum.Actions);
            // First() throws if Actions has no tasks, so this test needs at least one stored in
            // that category.
            Task task = viewModel.Tasks.First();

            viewModel.SelectedTask = task;
            viewModel.MoveToCommand.Execute(TaskCategoryEnum.Someday);

            Assert.DoesNotContain(task, viewModel.Tasks);
            // Someday is category 4, and a fresh DataContext reads the server's copy rather than
            // the view model's.
            Assert.Contains(LoadCategory(new DataContext(), 4), t => t.ID == task.ID && t.Name == task.Name);
        }

        [Fact]
        public void AMoveThatTheServerRefusesLeavesTheTaskWhereItWas()
        {
            // The task goes into Ticklers, category 5, and is then deleted through another
            // context, so the move to Reference below has no row to update.
            Task added = AddTask(new DataContext(), "Fix the gutter", 5);
            var viewModel = new TasksViewModel();
            viewModel.SelectedTaskCategory = viewModel.TaskCategories.Single(c => c.ID == (long)TaskCategoryEnum.Ticklers);
            Task task = viewModel.Tasks.Single(t => t.ID == added.ID);
            var other = new DataContext();
            other.Tasks.Remove(LoadCategory(other, 5).Single(t => t.ID == task.ID));
            other.SubmitChanges(null, null);

            viewModel.SelectedTask = task;
            viewModel.MoveToCommand.Execute(TaskCategoryEnum.Reference);

            Assert.Contains(task, viewModel.Tasks);
            // After the refusal the task keeps its list entry and its old category, 5.
            Assert.Equal(5, task.TaskCategoryID);
            viewModel.DataContext.SubmitChanges(null, null);
        }

        [Fact]
        public void AnAddedTaskIsStoredWithANewIdAndARemovedOneIsGone()
        {
            var context = new DataContext();

            Task task = AddTask(context, "Buy stamps", 3);

            // An ID above zero shows that the server assigned a key during the submit, and a
            // second context confirms the row was stored.
            Assert.True(task.ID > 0);
            var reader = new DataContext();
            Assert.Contains(reader.Load(reader.GetTasksQuery(), null, null).Entities, t => t.ID == task.ID && t.Name == "Buy stamps");

            context.Tasks.Remove(task);
            context.SubmitChanges(null, null);

            Assert.DoesNotContain(LoadCategory(new DataContext(), 3), t => t.ID == task.ID);
        }

        [Fact]
        public void AnEditOfATaskThatIsGoneComesBackAsTheServersError()
        {
            var context = new DataContext();
            Task task = AddTask(context, "Paint the fence", 5);
            var other = new DataContext();
            other.Tasks.Remove(LoadCategory(other, 5).Single(t => t.ID == task.ID));
            other.SubmitChanges(null, null);

            task.Name = "Paint the gate";
            Exception error = null;
            // The callback copies so.Error, and Assert.Same checks that the exception thrown is
            // the same object. The message is expected because the update of the deleted row
            // matched no rows.
            var thrown = Assert.Throws<InvalidOperationException>(() => context.SubmitChanges(so => error = so.Error, null));

            Assert.Same(thrown, error);
            Assert.Contains("unexpected number of rows", thrown.Message);
        }

        [Fact]
        public void TheEntitiesRefuseWhatTheirRulesForbid()
        {
            var context = new DataContext();
            var task = new Task { Name = "Water the plants" };
            context.Tasks.Add(task);

            Assert.Throws<ValidationException>(() => task.Name = null);
            // A null name and a 251-character name are both refused. The last assert shows that
            // neither refusal changed the stored name.
            Assert.Throws<ValidationException>(() => task.Name = new string('x', 251));
            task.ID = 7;
            // An ID can be set once on the added task, but changing it afterwards throws.
            Assert.Throws<InvalidOperationException>(() => task.ID = 8);

            TaskCategory category = LoadCategories(context).First();
            // Categories are read-only on the client: one can be neither renamed nor added.
            Assert.Throws<InvalidOperationException>(() => category.Name = "Renamed");
            Assert.Throws<InvalidOperationException>(() => context.TaskCategories.Add(new TaskCategory { Name = "New" }));
            Assert.Equal("Water the plants", task.Name);
        }

        /// <summary>
        /// Submitting at once lets the returned task carry the ID the server assigned; the null
        /// arguments mean no callbacks.
        /// </summary>
        private static Task AddTask(DataContext context, string name, long categoryId)
        {
            var task = new Task { Name = name, TaskCategoryID = categoryId, CreatedDate = DateTime.Today, ModifiedDate = DateTime.Today };
            context.Tasks.Add(task);
            context.SubmitChanges(null, null);
            return task;
        }

        private static Task[] LoadCategory(DataContext context, long id)
        {
            return context.Load(context.GetTasksByCategoryQuery(id), null, null).Entities.ToArray();
        }

        private static TaskCategory[] LoadCategories(DataContext context)
        {
            return context.Load(context.GetTaskCategoriesQuery(), null, null).Entities.ToArray();
        }
    }
}
