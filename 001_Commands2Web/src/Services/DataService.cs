/*
 * Exposes task and task category data from the entity context to clients. Query methods return
 * deferred IQueryable sequences, while the insert, update and delete methods only stage changes on
 * the shared ObjectContext, which the domain service base saves when a change set is submitted.
 */
namespace Commands2.Web.Services
{
    using System.ComponentModel.DataAnnotations;
    using System.Data;
    using System.Linq;
    using System.ServiceModel.DomainServices.EntityFramework;
    using System.ServiceModel.DomainServices.Hosting;
    using System.ServiceModel.DomainServices.Server;

    // Implements application logic using the TaskItCommandsEntities context.
    [EnableClientAccess()]
    public class DataService : LinqToEntitiesDomainService<TaskItCommandsEntities>
    {
        public IQueryable<Task> GetTasks()
        {
            return this.ObjectContext.Tasks;
        }

        /// <summary>
        /// The filter runs in the database when the query is enumerated; with id 3 only tasks whose
        /// TaskCategoryID is 3 come back, and an unknown id yields an empty sequence.
        /// </summary>
        public IQueryable<Task> GetTasksByCategory(long id)
        {
            return this.ObjectContext.Tasks
                .Where(t => t.TaskCategoryID == id);
        }

        public void InsertTask(Task task)
        {
            // An entity the context already tracks is just switched to Added; only a detached one
            // is added to the Tasks set.
            if ((task.EntityState != EntityState.Detached))
            {
                this.ObjectContext.ObjectStateManager.ChangeObjectState(task, EntityState.Added);
            }
            else
            {
                this.ObjectContext.Tasks.AddObject(task);
            }
        }

        public void UpdateTask(Task currentTask)
        {
            // Attaches the task as modified, using the original values from the change set.
            this.ObjectContext.Tasks.AttachAsModified(currentTask, this.ChangeSet.GetOriginal(currentTask));

        }

        public void DeleteTask(Task task)
        {
            // DeleteObject needs a tracked entity, so a detached task from the client is attached
            // first.
            if ((task.EntityState == EntityState.Detached))
            {
                this.ObjectContext.Tasks.Attach(task);
            }
            this.ObjectContext.Tasks.DeleteObject(task);

        }

        public IQueryable<TaskCategory> GetTaskCategories()
        {
            return this.ObjectContext.TaskCategories;
        }
    }
}
