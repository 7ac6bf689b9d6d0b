// Stand-in: the web context base of the WCF RIA Services client half.
namespace System.ServiceModel.DomainServices.Client.ApplicationServices
{
    public abstract class WebContextBase
    {
        /// <summary>
        /// The application makes its web context once; it is current from then on.
        /// </summary>
        protected WebContextBase()
        {
            Current = this;
        }

        public static WebContextBase Current { get; private set; }
    }
}
