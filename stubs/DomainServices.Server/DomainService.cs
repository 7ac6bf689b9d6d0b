// Stand-in: the server half of WCF RIA Services (DomainService and its change set), written from
// the calls that this repo makes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace System.ServiceModel.DomainServices.Server
{
    public enum DomainOperation
    {
        None,
        Insert,
        Update,
        Delete
    }

    /// <summary>
    /// One change that the client submits; after the submit, Entity holds the stored values.
    /// </summary>
    [DataContract(Namespace = "DomainServices")]
    public sealed class ChangeSetEntry
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public DomainOperation Operation { get; set; }

        [DataMember]
        public object Entity { get; set; }

        [DataMember]
        public object OriginalEntity { get; set; }
    }

    public sealed class ChangeSet
    {
        public ChangeSet(IEnumerable<ChangeSetEntry> changeSetEntries)
        {
            this.ChangeSetEntries = changeSetEntries.ToList();
        }

        public IList<ChangeSetEntry> ChangeSetEntries { get; private set; }

        /// <summary>
        /// The original that the client sent with the entity; it holds the round-tripped members.
        /// </summary>
        public T GetOriginal<T>(T clientChangedEntity) where T : class
        {
            return (T)this.ChangeSetEntries.Single(e => e.Entity == clientChangedEntity).OriginalEntity;
        }
    }

    public abstract class DomainService : IDisposable
    {
        protected ChangeSet ChangeSet { get; private set; }

        /// <summary>
        /// Calls the service's Insert, Update or Delete method for each entry, as InsertTask for
        /// an inserted Task, then persists the whole change set.
        /// </summary>
        public void Submit(ChangeSet changeSet)
        {
            this.ChangeSet = changeSet;
            foreach (ChangeSetEntry entry in changeSet.ChangeSetEntries)
            {
                string name = entry.Operation + entry.Entity.GetType().Name;
                var method = this.GetType().GetMethod(name);
                if (method == null)
                {
                    throw new InvalidOperationException("The domain service has no method " + name + ".");
                }
                method.Invoke(this, new[] { entry.Entity });
            }
            this.PersistChangeSet();
        }

        protected abstract void PersistChangeSet();

        public virtual void Dispose()
        {
        }
    }
}
