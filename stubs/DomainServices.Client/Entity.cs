// Stand-in: the entity of the WCF RIA Services client half. Once in an entity set it tracks its
// edits, keeping its values from before the first one.
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;

namespace System.ServiceModel.DomainServices.Client
{
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class RoundtripOriginalAttribute : Attribute
    {
    }

    [DataContract]
    public abstract class Entity : INotifyPropertyChanged
    {
        private bool merging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The set that holds the entity; null while it is in none.
        /// </summary>
        internal EntitySet EntitySet { get; set; }

        internal bool IsNew { get; set; }

        /// <summary>
        /// The values from before the first edit; null while there is none.
        /// </summary>
        internal Entity Original { get; private set; }

        public abstract object GetIdentity();

        protected void RaiseDataMemberChanging(string propertyName)
        {
            if (this.EntitySet == null || this.merging || this.Original != null)
            {
                return;
            }
            this.EntitySet.Check(EntitySetOperations.Edit);
            this.Original = (Entity)this.MemberwiseClone();
        }

        protected void RaiseDataMemberChanged(string propertyName)
        {
            this.RaisePropertyChanged(propertyName);
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Applies the property's validation attributes to the value. A member that is not
        /// editable but allows an initial value may be set only while it holds its default.
        /// </summary>
        protected void ValidateProperty(string propertyName, object value)
        {
            PropertyInfo property = this.GetType().GetProperty(propertyName);
            var editable = (EditableAttribute)Attribute.GetCustomAttribute(property, typeof(EditableAttribute));
            if (editable != null && !editable.AllowEdit)
            {
                object current = property.GetValue(this, null);
                object initial = property.PropertyType.IsValueType ? Activator.CreateInstance(property.PropertyType) : null;
                if (!editable.AllowInitialValue || !Equals(current, initial))
                {
                    throw new InvalidOperationException("The member " + propertyName + " is read-only.");
                }
            }
            Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = propertyName });
        }

        /// <summary>
        /// A copy whose RoundtripOriginal members hold their values from before the first edit;
        /// the others keep their current values, so the copy is still a valid entity.
        /// </summary>
        internal Entity GetRoundtripOriginal()
        {
            var copy = (Entity)this.MemberwiseClone();
            copy.EntitySet = null;
            foreach (PropertyInfo property in this.GetType().GetProperties().Where(p => p.IsDefined(typeof(RoundtripOriginalAttribute), true)))
            {
                property.SetValue(copy, property.GetValue(this.Original ?? this, null), null);
            }
            return copy;
        }

        /// <summary>
        /// Takes the values that the server stored, such as a new key, and clears the edits.
        /// </summary>
        internal void AcceptChanges(Entity stored)
        {
            this.merging = true;
            foreach (PropertyInfo property in this.GetType().GetProperties().Where(p => p.IsDefined(typeof(DataMemberAttribute), true)))
            {
                property.SetValue(this, property.GetValue(stored, null), null);
            }
            this.merging = false;
            this.Original = null;
            this.IsNew = false;
        }
    }
}
