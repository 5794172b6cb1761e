// Stand-in for the WCF RIA Services client: the application context base that WebContext extends.
namespace System.ServiceModel.DomainServices.Client.ApplicationServices
{
    public abstract class WebContextBase
    {
        protected WebContextBase()
        {
            Current = this;
        }

        /// <summary>Null until a WebContext is made, then that one.</summary>
        public static WebContextBase Current { get; private set; }
    }
}
