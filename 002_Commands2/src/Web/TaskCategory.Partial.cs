/*
 * Client-side entity for a task category, with a key ID set once and a required Name whose setter
 * tracks and validates changes like Task's members; ToString returns Name, so controls that show
 * the object without a template display its name.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.ServiceModel.DomainServices.Client;

namespace Commands2.Web
{
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Commands2.Web")]
    public sealed class TaskCategory : Entity
    {
        private long _id;
        private string _name;

        [DataMember]
        [RoundtripOriginal]
        [Editable(false, AllowInitialValue = true)]
        [Key]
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

        /// <summary>
        /// Required with StringLength(50): null, empty or over 50 characters fails validation.
        /// </summary>
        [Required]
        [StringLength(50)]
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

        /// <summary>
        /// Identity is the ID, so repeated loads of one category count as one entity.
        /// </summary>
        public override object GetIdentity()
        {
            return _id;
        }

        public override string ToString()
        {
            return this.Name;
        }
    }
}
