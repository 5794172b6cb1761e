namespace TelerikSL2010Q2
{
    using System.ComponentModel.DataAnnotations;
    using System.ServiceModel.DomainServices.Client;
    using System.ServiceModel.DomainServices.Client.ApplicationServices;
    using System.Windows;
    using System.Windows.Controls;

    // Contains application-specific behavior and extensions for the WebContext class.
    public sealed partial class WebContext : WebContextBase
    {
        // This property returns the current, active instance of the WebContext that is exposed as a DependencyProperty by WebContextBase.  WebContext.Current will return null until a WebContext is bound to the current Application.
        public new static WebContext Current
        {
            // The cast returns null while no WebContext is bound, and would throw only if the base
            // instance were some other type.
            get
            {
                return (WebContext)WebContextBase.Current;
            }
        }
    }
}
