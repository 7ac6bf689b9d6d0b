// Stand-in: the entity sets and container of the WCF RIA Services client half.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace System.ServiceModel.DomainServices.Client
{
    [Flags]
    public enum EntitySetOperations
    {
        None = 0,
        Add = 1,
        Edit = 2,
        Remove = 4,
        All = Add | Edit | Remove
    }

    public abstract class EntitySet
    {
        private readonly EntitySetOperations operations;

        internal EntitySet(EntitySetOperations operations)
        {
            this.operations = operations;
            this.Entities = new List<Entity>();
            this.Removed = new List<Entity>();
        }

        internal List<Entity> Entities { get; private set; }

        /// <summary>
        /// Removed entities that the server holds, kept until they are submitted.
        /// </summary>
        internal List<Entity> Removed { get; private set; }

        internal abstract Type EntityType { get; }

        /// <summary>
        /// Refuses an operation that the set does not allow.
        /// </summary>
        internal void Check(EntitySetOperations operation)
        {
            if ((this.operations & operation) == 0)
            {
                throw new InvalidOperationException(operation + " is not allowed on the set of " + this.EntityType.Name + ".");
            }
        }

        /// <summary>
        /// A loaded entity whose identity the set already holds gives way to the one held.
        /// </summary>
        internal Entity Merge(Entity loaded)
        {
            Entity held = this.Entities.FirstOrDefault(e => Equals(e.GetIdentity(), loaded.GetIdentity()));
            if (held != null)
            {
                return held;
            }
            loaded.EntitySet = this;
            this.Entities.Add(loaded);
            return loaded;
        }
    }

    public sealed class EntitySet<TEntity> : EntitySet, IEnumerable<TEntity> where TEntity : Entity
    {
        internal EntitySet(EntitySetOperations operations) : base(operations)
        {
        }

        internal override Type EntityType
        {
            get { return typeof(TEntity); }
        }

        /// <summary>
        /// The entity is inserted on the next submit.
        /// </summary>
        public void Add(TEntity entity)
        {
            this.Check(EntitySetOperations.Add);
            entity.EntitySet = this;
            entity.IsNew = true;
            this.Entities.Add(entity);
        }

        /// <summary>
        /// The entity is deleted on the next submit, unless it was never submitted.
        /// </summary>
        public void Remove(TEntity entity)
        {
            this.Check(EntitySetOperations.Remove);
            this.Entities.Remove(entity);
            if (!entity.IsNew)
            {
                this.Removed.Add(entity);
            }
            entity.EntitySet = null;
        }

        public IEnumerator<TEntity> GetEnumerator()
        {
            return this.Entities.Cast<TEntity>().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }

    public abstract class EntityContainer
    {
        private readonly Dictionary<Type, EntitySet> entitySets = new Dictionary<Type, EntitySet>();

        internal IEnumerable<EntitySet> EntitySets
        {
            get { return this.entitySets.Values; }
        }

        protected void CreateEntitySet<TEntity>(EntitySetOperations setOperations) where TEntity : Entity
        {
            this.entitySets.Add(typeof(TEntity), new EntitySet<TEntity>(setOperations));
        }

        public EntitySet<TEntity> GetEntitySet<TEntity>() where TEntity : Entity
        {
            EntitySet entitySet;
            if (!this.entitySets.TryGetValue(typeof(TEntity), out entitySet))
            {
                throw new InvalidOperationException("The container has no set of " + typeof(TEntity).Name + ".");
            }
            return (EntitySet<TEntity>)entitySet;
        }
    }
}
