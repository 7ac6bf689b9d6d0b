/*
 * Typed access to the application's web context: Current casts the base class's shared instance to
 * this type.
 */
using System.ServiceModel.DomainServices.Client.ApplicationServices;

namespace Commands2
{
    /// <summary>
    /// The application's web context.
    /// </summary>
    public sealed class WebContext : WebContextBase
    {
        public WebContext()
        {}

        public new static WebContext Current
        {
            get
            {
                return (WebContext)WebContextBase.Current;
            }
        }
    }
}
