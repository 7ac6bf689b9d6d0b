using System;
using System.Linq;
using Commands2.Core;
using Commands2.ViewModels;

namespace Commands2.Example
{
    /// <summary>
    /// Does the host's and the Tasks view's part, since Silverlight isn't here: it makes
    /// TasksViewModel as the view does, then sets and calls on it what the view's bindings and
    /// the grid's context menu would.
    /// </summary>
    public static class Program
    {
        // Usage: Commands2.Example.exe [category [task-id target-category]]
        public static void Main(string[] args)
        {
            var viewModel = new TasksViewModel();
            Console.WriteLine("Categories: " + string.Join(", ", viewModel.TaskCategories.Select(c => c.ID + " " + c.Name)));
            if (args.Length == 0)
            {
                return;
            }

            // The category list's selection, two-way to SelectedTaskCategory.
            viewModel.SelectedTaskCategory = viewModel.TaskCategories.Single(c => c.Name == args[0]);
            Print(viewModel);
            if (args.Length < 3)
            {
                return;
            }

            // The grid's selected row, then the context menu's item for the target category.
            viewModel.SelectedTask = viewModel.Tasks.Single(t => t.ID == long.Parse(args[1]));
            viewModel.MoveToCommand.Execute((TaskCategoryEnum)Enum.Parse(typeof(TaskCategoryEnum), args[2]));
            // A move that the server refused leaves the task in the list.
            Console.WriteLine((viewModel.Tasks.Contains(viewModel.SelectedTask) ? "Could not move task " : "Moved task ") + args[1] + " to " + args[2] + ".");
            Print(viewModel);
        }

        private static void Print(TasksViewModel viewModel)
        {
            Console.WriteLine("Tasks of " + viewModel.SelectedTaskCategory.Name + ":");
            foreach (var task in viewModel.Tasks)
            {
                Console.WriteLine("  " + task.ID + " " + task.Name + (task.DueDate.HasValue ? " (due " + task.DueDate.Value.ToString("yyyy-MM-dd") + ")" : ""));
            }
            Console.WriteLine("ShowSelectMessage={0} ShowNoTasksMessage={1} ShowGridView={2}", viewModel.ShowSelectMessage, viewModel.ShowNoTasksMessage, viewModel.ShowGridView);
            Console.WriteLine(
                "MoveTo available: Inbox={0} Actions={1} Waiting={2} Someday={3} Ticklers={4} Reference={5}",
                viewModel.IsMoveToInboxCommandAvailable,
                viewModel.IsMoveToActionsCommandAvailable,
                viewModel.IsMoveToWaitingCommandAvailable,
                viewModel.IsMoveToSomedayCommandAvailable,
                viewModel.IsMoveToTicklersCommandAvailable,
                viewModel.IsMoveToReferenceCommandAvailable);
        }
    }
}
