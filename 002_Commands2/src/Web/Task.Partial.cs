/*
 * Client-side entity for a task record. Each data member setter skips equal values, raises a
 * changing notice, validates the value against the property's annotations, stores it and raises a
 * changed notice, which lets the entity's change tracking record edits for a later submit. The key
 * ID instead raises only a property change, and GetIdentity returns it so that entities with the
 * same ID count as one.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.ServiceModel.DomainServices.Client;

namespace Commands2.Web
{
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Commands2.Web")]
    public sealed class Task : Entity
    {
        private DateTime? _completionDate;
        private DateTime _createdDate;
        private string _description;
        private DateTime? _dueDate;
        private long _id;
        private DateTime _modifiedDate;
        private string _name;
        private long _taskCategoryID;

        [DataMember]
        public DateTime? CompletionDate
        {
            get { return _completionDate; }
            set
            {
                // != on DateTime? treats two nulls as equal, so clearing an already empty date
                // does nothing.
                if (_completionDate != value)
                {
                    // The changing notice is raised while the old value is still in the field.
                    RaiseDataMemberChanging("CompletionDate");
                    ValidateProperty("CompletionDate", value);
                    _completionDate = value;
                    RaiseDataMemberChanged("CompletionDate");
                }
            }
        }

        [DataMember]
        public DateTime CreatedDate
        {
            get { return _createdDate; }
            set
            {
                if (_createdDate != value)
                {
                    RaiseDataMemberChanging("CreatedDate");
                    ValidateProperty("CreatedDate", value);
                    _createdDate = value;
                    RaiseDataMemberChanged("CreatedDate");
                }
            }
        }

        /// <summary>
        /// StringLength(1000) caps the description at 1,000 characters; a null description passes,
        /// since only length is checked.
        /// </summary>
        [StringLength(1000)]
        [DataMember]
        public string Description
        {
            get { return _description; }
            set
            {
                if (_description != value)
                {
                    RaiseDataMemberChanging("Description");
                    ValidateProperty("Description", value);
                    _description = value;
                    RaiseDataMemberChanged("Description");
                }
            }
        }

        [DataMember]
        public DateTime? DueDate
        {
            get { return _dueDate; }
            set
            {
                if (_dueDate != value)
                {
                    RaiseDataMemberChanging("DueDate");
                    ValidateProperty("DueDate", value);
                    _dueDate = value;
                    RaiseDataMemberChanged("DueDate");
                }
            }
        }

        /// <summary>
        /// The key is editable only as an initial value, and RoundtripOriginal has its original
        /// value sent back with updates.
        /// </summary>
        [Key]
        [DataMember]
        [Editable(false, AllowInitialValue = true)]
        [RoundtripOriginal]
        public long ID
        {
            get { return _id; }
            set
            {
                if (_id != value)
                {
                    ValidateProperty("ID", value);
                    _id = value;
                    RaisePropertyChanged("ID");
                }
            }
        }

        [DataMember]
        public DateTime ModifiedDate
        {
            get { return _modifiedDate; }
            set
            {
                if (_modifiedDate != value)
                {
                    RaiseDataMemberChanging("ModifiedDate");
                    ValidateProperty("ModifiedDate", value);
                    _modifiedDate = value;
                    RaiseDataMemberChanged("ModifiedDate");
                }
            }
        }

        /// <summary>
        /// Name is required and limited to 250 characters, so null, empty or longer values fail
        /// validation.
        /// </summary>
        [StringLength(250)]
        [Required]
        [DataMember]
        public string Name
        {
            get { return _name; }
            set
            {
                if (_name != value)
                {
                    RaiseDataMemberChanging("Name");
                    ValidateProperty("Name", value);
                    _name = value;
                    RaiseDataMemberChanged("Name");
                }
            }
        }

        [DataMember]
        public long TaskCategoryID
        {
            get { return _taskCategoryID; }
            set
            {
                // A move through MoveToCommand sets this; the change is tracked like any other
                // member and travels in the next submit.
                if (_taskCategoryID != value)
                {
                    RaiseDataMemberChanging("TaskCategoryID");
                    ValidateProperty("TaskCategoryID", value);
                    _taskCategoryID = value;
                    RaiseDataMemberChanged("TaskCategoryID");
                }
            }
        }

        /// <summary>
        /// Boxing the long makes identity compare by value: two tasks with ID 7 count as the same
        /// entity.
        /// </summary>
        public override object GetIdentity()
        {
            return _id;
        }
    }
}
