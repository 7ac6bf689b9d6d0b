// Stand-in: the domain context of the WCF RIA Services client half. Each load or submit is done
// before the call returns; then the callback gets the operation, and an error that it holds and
// does not mark handled is thrown.
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;

namespace System.ServiceModel.DomainServices.Client
{
    public sealed class QueryResult<T>
    {
        public IEnumerable<T> RootResults { get; set; }
    }

    public sealed class EntityQuery<TEntity> where TEntity : Entity
    {
        internal EntityQuery(string queryName, IDictionary<string, object> parameters, bool hasSideEffects)
        {
            this.QueryName = queryName;
            this.Parameters = parameters ?? new Dictionary<string, object>();
            this.HasSideEffects = hasSideEffects;
        }

        public string QueryName { get; private set; }

        public IDictionary<string, object> Parameters { get; private set; }

        public bool HasSideEffects { get; private set; }
    }

    /// <summary>
    /// Only the error and whether it was handled are kept here, unlike RIA Services, whose
    /// operations also carry IsComplete, UserState, cancellation and a Completed event.
    /// </summary>
    public abstract class OperationBase
    {
        public Exception Error { get; internal set; }

        public bool HasError
        {
            get { return this.Error != null; }
        }

        internal bool IsErrorHandled { get; private set; }

        public void MarkErrorAsHandled()
        {
            this.IsErrorHandled = true;
        }
    }

    public sealed class LoadOperation<TEntity> : OperationBase where TEntity : Entity
    {
        internal LoadOperation()
        {
            this.Entities = new TEntity[0];
        }

        /// <summary>
        /// The entities as the context holds them.
        /// </summary>
        public IEnumerable<TEntity> Entities { get; internal set; }
    }

    public sealed class SubmitOperation : OperationBase
    {
    }

    public abstract class DomainContext
    {
        private readonly DomainClient domainClient;

        private EntityContainer entityContainer;

        protected DomainContext(DomainClient domainClient)
        {
            this.domainClient = domainClient;
        }

        public EntityContainer EntityContainer
        {
            get
            {
                return this.entityContainer ?? (this.entityContainer = this.CreateEntityContainer());
            }
        }

        protected abstract EntityContainer CreateEntityContainer();

        /// <summary>
        /// Applies the validation attributes of the named method's parameters to the arguments.
        /// </summary>
        protected void ValidateMethod(string methodName, IDictionary<string, object> parameters)
        {
            foreach (ParameterInfo parameter in this.GetType().GetMethod(methodName).GetParameters())
            {
                var context = new ValidationContext(this, null, null) { MemberName = parameter.Name };
                Validator.ValidateValue(parameters[parameter.Name], context, parameter.GetCustomAttributes(typeof(ValidationAttribute), true).Cast<ValidationAttribute>());
            }
        }

        /// <summary>
        /// isComposable is ignored and the query takes no further composition, unlike RIA Services,
        /// where a composable EntityQuery can be narrowed with Where, OrderBy and the like.
        /// </summary>
        protected EntityQuery<TEntity> CreateQuery<TEntity>(string queryName, IDictionary<string, object> parameters, bool hasSideEffects, bool isComposable) where TEntity : Entity
        {
            return new EntityQuery<TEntity>(queryName, parameters, hasSideEffects);
        }

        /// <summary>
        /// Brings the query's entities into their set, one entity per identity.
        /// </summary>
        public LoadOperation<TEntity> Load<TEntity>(EntityQuery<TEntity> query, Action<LoadOperation<TEntity>> callback, object userState) where TEntity : Entity
        {
            // userState is ignored here, unlike RIA Services, which hands it back on the operation
            // as UserState.
            var operation = new LoadOperation<TEntity>();
            try
            {
                EntitySet entitySet = this.EntityContainer.GetEntitySet<TEntity>();
                operation.Entities = this.domainClient.Query(query).RootResults.Select(e => (TEntity)entitySet.Merge(e)).ToList();
            }
            catch (Exception ex)
            {
                operation.Error = ex;
            }
            Complete(callback, operation);
            return operation;
        }

        /// <summary>
        /// Sends every pending insert, edit and removal, then takes back the stored values.
        /// </summary>
        public SubmitOperation SubmitChanges(Action<SubmitOperation> callback, object userState)
        {
            var entries = new List<ChangeSetEntry>();
            foreach (EntitySet entitySet in this.EntityContainer.EntitySets)
            {
                foreach (Entity entity in entitySet.Entities.Where(e => e.IsNew || e.Original != null).Concat(entitySet.Removed))
                {
                    // A removed entity is in no set any more.
                    EntityOperationType kind = entity.EntitySet == null ? EntityOperationType.Delete
                        : entity.IsNew ? EntityOperationType.Insert : EntityOperationType.Update;
                    entries.Add(new ChangeSetEntry(entries.Count, kind, entity));
                }
            }

            var operation = new SubmitOperation();
            try
            {
                IEnumerable<Type> entityTypes = this.EntityContainer.EntitySets.Select(s => s.EntityType);
                foreach (ChangeSetEntry stored in this.domainClient.Submit(entries, entityTypes))
                {
                    entries[stored.Id].Entity.AcceptChanges(stored.Entity);
                }
                foreach (EntitySet entitySet in this.EntityContainer.EntitySets)
                {
                    entitySet.Removed.Clear();
                }
            }
            catch (Exception ex)
            {
                operation.Error = ex;
            }
            Complete(callback, operation);
            return operation;
        }

        /// <summary>
        /// Undoes every pending insert, edit and removal.
        /// </summary>
        public void RejectChanges()
        {
            foreach (EntitySet entitySet in this.EntityContainer.EntitySets)
            {
                foreach (Entity entity in entitySet.Entities.Where(e => e.IsNew).ToList())
                {
                    entitySet.Entities.Remove(entity);
                    entity.EntitySet = null;
                }
                foreach (Entity entity in entitySet.Removed)
                {
                    entity.EntitySet = entitySet;
                    entitySet.Entities.Add(entity);
                }
                entitySet.Removed.Clear();
                foreach (Entity entity in entitySet.Entities.Where(e => e.Original != null))
                {
                    entity.AcceptChanges(entity.Original);
                }
            }
        }

        private static void Complete<TOperation>(Action<TOperation> callback, TOperation operation) where TOperation : OperationBase
        {
            if (callback != null)
            {
                callback(operation);
            }
            if (operation.HasError && !operation.IsErrorHandled)
            {
                throw operation.Error;
            }
        }
    }
}
