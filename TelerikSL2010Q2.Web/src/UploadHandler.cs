/*
 * Serves uploads purely through inherited RadUploadHandler behavior, adding no overrides or setup.
 */
using Telerik.Windows;
namespace TelerikSL2010Q2.Web
{
    public class UploadHandler : RadUploadHandler
    {
        public UploadHandler()
            : base()
        {
        }
    }
}
