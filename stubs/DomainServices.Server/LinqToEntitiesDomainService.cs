// Stand-in: the Entity Framework part of the WCF RIA Services server half.
using System.Data;
using System.Data.Objects;
using System.ServiceModel.DomainServices.Server;

namespace System.ServiceModel.DomainServices.EntityFramework
{
    public abstract class LinqToEntitiesDomainService<TContext> : DomainService where TContext : ObjectContext, new()
    {
        private TContext objectContext;

        /// <summary>
        /// Made on first use, and kept for the request.
        /// </summary>
        protected TContext ObjectContext
        {
            get
            {
                return this.objectContext ?? (this.objectContext = new TContext());
            }
        }

        protected override void PersistChangeSet()
        {
            this.ObjectContext.SaveChanges();
        }

        public override void Dispose()
        {
            if (this.objectContext != null)
            {
                this.objectContext.Dispose();
            }
        }
    }

    public static class ObjectContextExtensions
    {
        /// <summary>
        /// Attaches the client's entity as modified. The original gives the values the client
        /// started from in its round-tripped members only, so every member is saved.
        /// </summary>
        public static void AttachAsModified<T>(this ObjectSet<T> objectSet, T current, T original) where T : class
        {
            objectSet.Attach(current);
            if (original != null)
            {
                objectSet.ApplyOriginalValues(original);
            }
            objectSet.Context.ObjectStateManager.ChangeObjectState(current, EntityState.Modified);
        }
    }
}
