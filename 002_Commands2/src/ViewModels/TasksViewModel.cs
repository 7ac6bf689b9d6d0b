/*
 * Backs the tasks view: on construction it loads task categories through a domain context, and
 * choosing a category loads that category's tasks asynchronously. Derived flags tell the view
 * which message, grid and move actions to show, and each setter or load callback raises change
 * events for the flags that depend on it. Moving a task sets its category, submits the change, and
 * on completion narrows the shown list to tasks still in the selected category.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel.DomainServices.Client;
using Commands1.ViewModels;
using Commands2.Core;
using Commands2.Web;
using Commands2.Web.Services;
using GalaSoft.MvvmLight.Command;

namespace Commands2.ViewModels
{
    public class TasksViewModel : ViewModelBase
    {
        public TasksViewModel()
        {
            // The context must exist before LoadData, which queries through it.
            DataContext = new DataContext();

            LoadData();
        }

        private TaskCategory _selectedTaskCategory;

        public DataContext DataContext { get; set; }


        public IEnumerable<TaskCategory> TaskCategories { get; private set; }

        public TaskCategory SelectedTaskCategory
        {
            get { return _selectedTaskCategory; }

            set
            {
                _selectedTaskCategory = value;

                // Selecting a category changes every flag computed from it, so each is announced
                // here; LoadTasks then replaces the list asynchronously, and the grid flags follow
                // in OnTasksLoaded.
                this.OnPropertyChanged(m => m.SelectedTaskCategory);
                this.OnPropertyChanged(m => m.ShowSelectMessage);
                this.OnPropertyChanged(m => m.IsMoveToInboxCommandAvailable);
                this.OnPropertyChanged(m => m.IsMoveToActionsCommandAvailable);
                this.OnPropertyChanged(m => m.IsMoveToWaitingCommandAvailable);
                this.OnPropertyChanged(m => m.IsMoveToSomedayCommandAvailable);
                this.OnPropertyChanged(m => m.IsMoveToTicklersCommandAvailable);
                this.OnPropertyChanged(m => m.IsMoveToReferenceCommandAvailable);

                LoadTasks();
            }
        }
        
        public IEnumerable<Task> Tasks { get; private set; }
        
        private Task _selectedTask;

        public Task SelectedTask
        {
            get { return _selectedTask; }

            set
            {
                _selectedTask = value;
                this.OnPropertyChanged(m => m.SelectedTask);
            }
        }

        #region Helper Properties

        public bool ShowSelectMessage
        {
            get
            {
                return _selectedTaskCategory == null;
            }
        }

        public bool ShowNoTasksMessage
        {
            get
            {
                // Example: with a category selected and an empty result, ShowSelectMessage and
                // ShowGridView are both false, so this is true; before any selection it stays
                // false.
                return (!this.ShowSelectMessage) && (!this.ShowGridView);
            }
        }

        public bool ShowGridView
        {
            get
            {
                // Count() enumerates the sequence; a null Tasks before the first load counts as no
                // tasks.
                return (this.Tasks != null) && (this.Tasks.Count() > 0);
            }
        }



        public bool IsMoveToInboxCommandAvailable
        {
            get
            {
                // Each move flag is false only for the category already shown, so a task is not
                // offered a move to where it is; these getters read SelectedTaskCategory.ID, so
                // they need a selected category.
                return !(this.SelectedTaskCategory.ID == (long)TaskCategoryEnum.Inbox);
            }
        }

        public bool IsMoveToActionsCommandAvailable
        {
            get
            {
                return !(this.SelectedTaskCategory.ID == (long)TaskCategoryEnum.Actions);
            }
        }

        public bool IsMoveToWaitingCommandAvailable
        {
            get
            {
                return !(this.SelectedTaskCategory.ID == (long)TaskCategoryEnum.Waiting);
            }
        }

        public bool IsMoveToSomedayCommandAvailable
        {
            get
            {
                return !(this.SelectedTaskCategory.ID == (long)TaskCategoryEnum.Someday);
            }
        }

        public bool IsMoveToTicklersCommandAvailable
        {
            get
            {
                return !(this.SelectedTaskCategory.ID == (long)TaskCategoryEnum.Ticklers);
            }
        }

        public bool IsMoveToReferenceCommandAvailable
        {
            get
            {
                return !(this.SelectedTaskCategory.ID == (long)TaskCategoryEnum.Reference);
            }
        }

        #endregion

        #region RelayCommand

        private RelayCommand<TaskCategoryEnum> _moveToCommand;

        public RelayCommand<TaskCategoryEnum> MoveToCommand
        {
            get
            {
                // Created on first read and cached, so every binding gets the same command
                // instance.
                return _moveToCommand ?? (_moveToCommand = new RelayCommand<TaskCategoryEnum>(OnMoveTo));
            }
        }
        
        #endregion

        #region Non RelayCommand actions

        public void OnMoveTo(TaskCategoryEnum taskCategoryEnum)
        {
            // Convert.ToInt32 yields the enum's numeric value, which is stored as the category
            // key; the setter marks the entity changed, so SubmitChanges sends this update.
            this.SelectedTask.TaskCategoryID = Convert.ToInt32(taskCategoryEnum);

            this.DataContext.SubmitChanges(MoveToCompleted, null);
        }

        public virtual void MoveToCompleted(SubmitOperation so)
        {
            // A move that the server refused is undone, so the task stays in the shown category.
            if (so.HasError)
            {
                so.MarkErrorAsHandled();
                this.DataContext.RejectChanges();
            }

            // Filtering by the selected category drops a successfully moved task from the list
            // without a new query; the Where is deferred, so it is re-evaluated each time the grid
            // or ShowGridView enumerates Tasks.
            this.Tasks = this.Tasks.Where(t => t.TaskCategoryID == this.SelectedTaskCategory.ID);

            this.OnPropertyChanged(m => m.Tasks);
            this.OnPropertyChanged(m => m.ShowNoTasksMessage);
            this.OnPropertyChanged(m => m.ShowGridView);
        }
        #endregion

        #region Get Specific TaskCategories

        /// <summary>
        /// These properties expose each enum member as an instance property, so bindings can read
        /// them.
        /// </summary>
        public TaskCategoryEnum TaskCategoryInbox
        {
            get
            {
                return TaskCategoryEnum.Inbox;
            }
        }

        public TaskCategoryEnum TaskCategoryActions
        {
            get
            {
                return TaskCategoryEnum.Actions;
            }
        }

        public TaskCategoryEnum TaskCategoryWaiting
        {
            get
            {
                return TaskCategoryEnum.Waiting;
            }
        }

        public TaskCategoryEnum TaskCategorySomeday
        {
            get
            {
                return TaskCategoryEnum.Someday;
            }
        }

        public TaskCategoryEnum TaskCategoryTicklers
        {
            get
            {
                return TaskCategoryEnum.Ticklers;
            }
        }

        public TaskCategoryEnum TaskCategoryReference
        {
            get
            {
                return TaskCategoryEnum.Reference;
            }
        }

        #endregion

        #region Private Routines

        private void LoadData()
        {
            LoadTaskCategories();
        }

        public LoadOperation<TaskCategory> LoadTaskCategories()
        {
            return this.DataContext.Load<TaskCategory>(DataContext.GetTaskCategoriesQuery(), OnTaskCategoriesLoaded, false);
        }

        private void OnTaskCategoriesLoaded(LoadOperation<TaskCategory> lo)
        {
            // lo.Entities holds only the entities this load returned.
            this.TaskCategories = lo.Entities;

            this.OnPropertyChanged(m => m.TaskCategories);
        }

        public LoadOperation<Task> LoadTasks()
        {
            // Each call starts a new query for the current category ID; the results arrive in
            // OnTasksLoaded.
            return this.DataContext.Load<Task>(DataContext.GetTasksByCategoryQuery(this.SelectedTaskCategory.ID), OnTasksLoaded, false);
        }

        private void OnTasksLoaded(LoadOperation<Task> lo)
        {
            // Replacing the list here also discards any filtering done by MoveToCompleted.
            this.Tasks = lo.Entities;

            this.OnPropertyChanged(m => m.Tasks);
            this.OnPropertyChanged(m => m.ShowNoTasksMessage);
            this.OnPropertyChanged(m => m.ShowGridView);
        }
        #endregion
    }
}
