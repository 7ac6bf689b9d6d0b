// Stand-in: the domain client of the WCF RIA Services client half. It speaks to the endpoint of
// the server half: a query by GET (or POST when it has side effects) with its parameters by name,
// SubmitChanges by POST, both with DataContractSerializer XML.
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.Serialization;

namespace System.ServiceModel.DomainServices.Client
{
    public enum EntityOperationType
    {
        None,
        Insert,
        Update,
        Delete
    }

    [DataContract(Namespace = "DomainServices")]
    public sealed class ChangeSetEntry
    {
        /// <summary>
        /// The original goes with an edit or a removal, holding the round-tripped members.
        /// </summary>
        public ChangeSetEntry(int id, EntityOperationType operation, Entity entity)
        {
            this.Id = id;
            this.Operation = operation;
            this.Entity = entity;
            this.OriginalEntity = operation == EntityOperationType.Insert ? null : entity.GetRoundtripOriginal();
        }

        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public EntityOperationType Operation { get; set; }

        [DataMember]
        public Entity Entity { get; set; }

        [DataMember]
        public Entity OriginalEntity { get; set; }
    }

    [DataContract(Namespace = "DomainServices")]
    public sealed class DomainServiceFault
    {
        [DataMember]
        public int ErrorCode { get; set; }

        [DataMember]
        public string ErrorMessage { get; set; }
    }

    public abstract class DomainClient
    {
        public abstract QueryResult<TEntity> Query<TEntity>(EntityQuery<TEntity> query) where TEntity : Entity;

        public abstract IEnumerable<ChangeSetEntry> Submit(IEnumerable<ChangeSetEntry> changeSet, IEnumerable<Type> entityTypes);
    }

    public sealed class WebDomainClient<TContract> : DomainClient where TContract : class
    {
        private readonly Uri serviceUri;

        /// <summary>
        /// A relative service address is taken against the ServiceBaseAddress of the app's config.
        /// </summary>
        public WebDomainClient(Uri serviceUri)
        {
            this.serviceUri = serviceUri.IsAbsoluteUri ? serviceUri : new Uri(new Uri(ConfigurationManager.AppSettings["ServiceBaseAddress"]), serviceUri);
        }

        public override QueryResult<TEntity> Query<TEntity>(EntityQuery<TEntity> query)
        {
            string arguments = string.Join("&", query.Parameters.Select(p =>
                p.Key + "=" + Uri.EscapeDataString(Convert.ToString(p.Value, CultureInfo.InvariantCulture))));
            var address = new Uri(this.serviceUri + "/" + query.QueryName + "?" + arguments);
            byte[] answer = Send(client => query.HasSideEffects ? client.UploadData(address, new byte[0]) : client.DownloadData(address));
            var results = (List<TEntity>)new DataContractSerializer(typeof(List<TEntity>)).ReadObject(new MemoryStream(answer));
            return new QueryResult<TEntity> { RootResults = results };
        }

        public override IEnumerable<ChangeSetEntry> Submit(IEnumerable<ChangeSetEntry> changeSet, IEnumerable<Type> entityTypes)
        {
            var serializer = new DataContractSerializer(typeof(List<ChangeSetEntry>), entityTypes);
            var request = new MemoryStream();
            serializer.WriteObject(request, changeSet.ToList());
            var address = new Uri(this.serviceUri + "/SubmitChanges");
            byte[] answer = Send(client => client.UploadData(address, request.ToArray()));
            return (List<ChangeSetEntry>)serializer.ReadObject(new MemoryStream(answer));
        }

        /// <summary>
        /// A fault that the server sends back is thrown with its message.
        /// </summary>
        private static byte[] Send(Func<WebClient, byte[]> exchange)
        {
            using (var client = new WebClient())
            {
                client.Headers[HttpRequestHeader.ContentType] = "application/xml";
                try
                {
                    return exchange(client);
                }
                catch (WebException ex)
                {
                    if (ex.Response == null)
                    {
                        throw;
                    }
                    var fault = (DomainServiceFault)new DataContractSerializer(typeof(DomainServiceFault)).ReadObject(ex.Response.GetResponseStream());
                    throw new InvalidOperationException(fault.ErrorMessage, ex);
                }
            }
        }
    }
}
