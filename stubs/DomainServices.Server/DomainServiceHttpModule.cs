// Stand-in: the endpoint of the WCF RIA Services server half. It answers
// <service type name, dots as dashes>.svc/<operation> for types marked [EnableClientAccess]: a
// query by GET with its parameters by name, SubmitChanges by POST. Both ways carry
// DataContractSerializer XML, and a failure goes back as a DomainServiceFault.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.ServiceModel.DomainServices.Server;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Compilation;

namespace System.ServiceModel.DomainServices.Hosting
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class EnableClientAccessAttribute : Attribute
    {
    }

    [DataContract(Namespace = "DomainServices")]
    public sealed class DomainServiceFault
    {
        [DataMember]
        public int ErrorCode { get; set; }

        [DataMember]
        public string ErrorMessage { get; set; }
    }

    public sealed class DomainServiceHttpModule : IHttpModule
    {
        private static readonly Regex Address = new Regex(@"/([\w-]+)\.svc/(\w+)$");

        public void Init(HttpApplication context)
        {
            context.BeginRequest += this.OnBeginRequest;
        }

        public void Dispose()
        {
        }

        private void OnBeginRequest(object sender, EventArgs e)
        {
            HttpContext http = ((HttpApplication)sender).Context;
            Match match = Address.Match(http.Request.Path);
            Type serviceType = match.Success ? FindService(match.Groups[1].Value.Replace('-', '.')) : null;
            if (serviceType == null)
            {
                return;
            }

            // Plain XML goes back here, unlike RIA Services, whose default endpoint answers in WCF
            // binary XML (application/msbin1).
            http.Response.ContentType = "application/xml";
            try
            {
                using (var service = (DomainService)Activator.CreateInstance(serviceType))
                {
                    Answer(service, match.Groups[2].Value, http);
                }
            }
            catch (Exception ex)
            {
                var fault = new DomainServiceFault { ErrorCode = 500, ErrorMessage = ex.GetBaseException().Message };
                http.Response.Clear();
                http.Response.StatusCode = 500;
                new DataContractSerializer(typeof(DomainServiceFault)).WriteObject(http.Response.OutputStream, fault);
            }
            http.ApplicationInstance.CompleteRequest();
        }

        private static Type FindService(string typeName)
        {
            return BuildManager.GetReferencedAssemblies().Cast<Assembly>()
                .Select(a => a.GetType(typeName))
                .FirstOrDefault(t => t != null && t.IsDefined(typeof(EnableClientAccessAttribute), false));
        }

        private static void Answer(DomainService service, string operation, HttpContext http)
        {
            MethodInfo[] methods = service.GetType().GetMethods();
            if (operation == "SubmitChanges" && http.Request.HttpMethod == "POST")
            {
                // The entity types are those that the service's queries return.
                Type[] entityTypes = methods
                    .Where(m => m.ReturnType.IsGenericType && m.ReturnType.GetGenericTypeDefinition() == typeof(IQueryable<>))
                    .Select(m => m.ReturnType.GetGenericArguments()[0]).Distinct().ToArray();
                var serializer = new DataContractSerializer(typeof(List<ChangeSetEntry>), entityTypes);
                var entries = (List<ChangeSetEntry>)serializer.ReadObject(http.Request.InputStream);
                service.Submit(new ChangeSet(entries));
                entries.ForEach(entry => entry.OriginalEntity = null);
                serializer.WriteObject(http.Response.OutputStream, entries);
                return;
            }

            // A query is answered whatever the HTTP method, unlike RIA Services, which serves a
            // query by GET and one marked with side effects only by POST.
            MethodInfo query = methods.FirstOrDefault(m => m.Name == operation && m.ReturnType.IsGenericType);
            if (query == null)
            {
                throw new InvalidOperationException("The domain service has no query " + operation + ".");
            }
            object[] arguments = query.GetParameters()
                .Select(p => Convert.ChangeType(http.Request.QueryString[p.Name], p.ParameterType, CultureInfo.InvariantCulture))
                .ToArray();
            var results = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(query.ReturnType.GetGenericArguments()));
            foreach (object result in (IEnumerable)query.Invoke(service, arguments))
            {
                results.Add(result);
            }
            new DataContractSerializer(results.GetType()).WriteObject(http.Response.OutputStream, results);
        }
    }
}
