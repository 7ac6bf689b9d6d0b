namespace Commands2.Web.Services
{
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.Linq;
    using System.ServiceModel;
    using System.ServiceModel.DomainServices.Client;
    using System.ServiceModel.DomainServices.Client.ApplicationServices;
    using System.ServiceModel.Web;
    
    
    /// <summary>
    /// DomainContext corresponding to 'DataService' domain service.
    /// </summary>
    public sealed class DataContext : DomainContext
    {
        #region Constructors
        
        /// <summary>
        /// Initializes a new instance of the <see cref="DataContext"/> class.
        /// </summary>
        public DataContext() : 
                this(new WebDomainClient<IDataServiceContract>(new System.Uri("Commands2-Web-Services-DataService.svc", System.UriKind.Relative)))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataContext"/> class with the specified service URI.
        /// </summary>
        /// <param name="serviceUri">URI of the service.</param>
        public DataContext(System.Uri serviceUri) : 
                this(new WebDomainClient<IDataServiceContract>(serviceUri))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataContext"/> class with the specified <see cref="DomainClient"/>.
        /// </summary>
        /// <param name="domainClient">Instance of <see cref="DomainClient"/> to be used by the context.</param>
        public DataContext(DomainClient domainClient) : 
                base(domainClient)
        {
        }
        #endregion

        #region Entity Sets

        /// <summary>
        /// Gets the set of <see cref="TaskCategory"/> entities on this context.
        /// </summary>
        public EntitySet<TaskCategory> TaskCategories
        {
            get
            {
                // Returns the one set kept by the container, so entities from every load of
                // categories collect here and are shared by all callers.
                return base.EntityContainer.GetEntitySet<TaskCategory>();
            }
        }
        
        /// <summary>
        /// Gets the set of <see cref="Task"/> entities on this context.
        /// </summary>
        public EntitySet<Task> Tasks
        {
            get
            {
                // Tasks from both GetTasks and GetTasksByCategory loads merge into this single
                // set.
                return base.EntityContainer.GetEntitySet<Task>();
            }
        }
        
        #endregion
        #region Query Methods
        
        /// <summary>
        /// Creates an <see cref="EntityQuery{TaskCategory}"/> to query TaskCategory.
        /// </summary>
        /// <returns>Query object.</returns>
        public EntityQuery<TaskCategory> GetTaskCategoriesQuery()
        {
            this.ValidateMethod("GetTaskCategoriesQuery", null);
            // The false marks the query as free of side effects, so it is sent as a GET, matching
            // the WebGet contract below. The true makes it composable, so callers can add Where,
            // OrderBy, Skip or Take and have them applied by the service.
            return base.CreateQuery<TaskCategory>("GetTaskCategories", null, false, true);
        }
        
        /// <summary>
        /// Creates an <see cref="EntityQuery{Task}"/> to query Task.
        /// </summary>
        /// <returns>Query object.</returns>
        public EntityQuery<Task> GetTasksQuery()
        {
            this.ValidateMethod("GetTasksQuery", null);
            return base.CreateQuery<Task>("GetTasks", null, false, true);
        }
        
        /// <summary>
        /// Creates an <see cref="EntityQuery{Task}"/> to query TasksByCategory.
        /// </summary>
        /// <returns>Query object.</returns>
        public EntityQuery<Task> GetTasksByCategoryQuery(long id)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            // The key "id" must match the service operation's parameter name, since the query
            // sends parameters by name.
            parameters.Add("id", id);
            // Runs the validation declared for the operation on the arguments before any query
            // exists, so a bad id throws here rather than after a round trip.
            this.ValidateMethod("GetTasksByCategoryQuery", parameters);
            return base.CreateQuery<Task>("GetTasksByCategory", parameters, false, true);
        }
        #endregion
        /// <summary>
        /// The base class calls this to build the container, and only sets registered there exist.
        /// GetEntitySet for any other entity type throws.
        /// </summary>
        protected override EntityContainer CreateEntityContainer()
        {
            return new DataContextEntityContainer();
        }
        
        /// <summary>
        /// Fixes which entity types this context can hold and what each may do. Changing the
        /// operations here changes what SubmitChanges can send.
        /// </summary>
        internal sealed class DataContextEntityContainer : EntityContainer
        {
            public DataContextEntityContainer()
            {
                // Tasks allow add, edit and remove, so those changes are tracked and go out
                // through SubmitChanges.
                this.CreateEntitySet<Task>(EntitySetOperations.All);
                // Categories allow no operations, so they are read-only on this client: adding,
                // editing or removing one throws instead of being queued for submit.
                this.CreateEntitySet<TaskCategory>(EntitySetOperations.None);
            }
        }

        /// <summary>
        /// Service contract for the 'DataService' domain service.
        /// </summary>
        [ServiceContract]
        public interface IDataServiceContract
        {
            /// <summary>
            /// Asynchronously invokes the 'GetTaskCategories' operation.
            /// </summary>
            [FaultContract(typeof(DomainServiceFault), Action = "http://tempuri.org/DataService/GetTaskCategoriesDomainServiceFault", Name = "DomainServiceFault", Namespace = "DomainServices")]
            [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/DataService/GetTaskCategories", ReplyAction = "http://tempuri.org/DataService/GetTaskCategoriesResponse")]
            [WebGet]
            IAsyncResult BeginGetTaskCategories(AsyncCallback callback, object asyncState);

            /// <summary>
            /// Completes the asynchronous operation begun by 'BeginGetTaskCategories'.
            /// </summary>
            QueryResult<TaskCategory> EndGetTaskCategories(IAsyncResult result);

            /// <summary>
            /// Asynchronously invokes the 'GetTasks' operation.
            /// </summary>
            [FaultContract(typeof(DomainServiceFault), Action = "http://tempuri.org/DataService/GetTasksDomainServiceFault", Name = "DomainServiceFault", Namespace = "DomainServices")]
            [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/DataService/GetTasks", ReplyAction = "http://tempuri.org/DataService/GetTasksResponse")]
            [WebGet]
            IAsyncResult BeginGetTasks(AsyncCallback callback, object asyncState);

            /// <summary>
            /// Completes the asynchronous operation begun by 'BeginGetTasks'.
            /// </summary>
            QueryResult<Task> EndGetTasks(IAsyncResult result);

            /// <summary>
            /// Asynchronously invokes the 'GetTasksByCategory' operation.
            /// </summary>
            [FaultContract(typeof(DomainServiceFault), Action = "http://tempuri.org/DataService/GetTasksByCategoryDomainServiceFault", Name = "DomainServiceFault", Namespace = "DomainServices")]
            [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/DataService/GetTasksByCategory", ReplyAction = "http://tempuri.org/DataService/GetTasksByCategoryResponse")]
            [WebGet]
            IAsyncResult BeginGetTasksByCategory(long id, AsyncCallback callback, object asyncState);

            /// <summary>
            /// Completes the asynchronous operation begun by 'BeginGetTasksByCategory'.
            /// </summary>
            QueryResult<Task> EndGetTasksByCategory(IAsyncResult result);

            /// <summary>
            /// Asynchronously invokes the 'SubmitChanges' operation.
            /// </summary>
            [FaultContract(typeof(DomainServiceFault), Action = "http://tempuri.org/DataService/SubmitChangesDomainServiceFault", Name = "DomainServiceFault", Namespace = "DomainServices")]
            [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/DataService/SubmitChanges", ReplyAction = "http://tempuri.org/DataService/SubmitChangesResponse")]
            IAsyncResult BeginSubmitChanges(IEnumerable<ChangeSetEntry> changeSet, AsyncCallback callback, object asyncState);

            /// <summary>
            /// Completes the asynchronous operation begun by 'BeginSubmitChanges'.
            /// </summary>
            IEnumerable<ChangeSetEntry> EndSubmitChanges(IAsyncResult result);
        }
    }
}
