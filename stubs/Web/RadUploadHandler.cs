// Stand-in for RadControls' server-side upload handler: saves each file of a multipart/form-data
// POST into UserUploads under the web root and answers with each saved file's name and length.
using System.IO;
using System.Web;

namespace Telerik.Windows
{
    public class RadUploadHandler : IHttpHandler
    {
        public bool IsReusable
        {
            get { return false; }
        }

        public void ProcessRequest(HttpContext context)
        {
            string folder = context.Server.MapPath("~/UserUploads");
            Directory.CreateDirectory(folder);
            context.Response.ContentType = "text/plain";
            HttpFileCollection files = context.Request.Files;
            for (int i = 0; i < files.Count; i++)
            {
                string name = Path.GetFileName(files[i].FileName);
                if (name.Length == 0)
                {
                    continue;
                }
                files[i].SaveAs(Path.Combine(folder, name));
                context.Response.Write(name + " " + files[i].ContentLength + "\n");
            }
        }
    }
}
