/*
 * Starts the web project's serve.sh on a free loopback port and waits for it to answer. It then
 * posts two files as multipart form data and checks the reply and the saved bytes, and posts a
 * form with no file to check that nothing is written or saved. In the end the saved files are
 * deleted and the server's process tree is killed.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading.Tasks;
using Xunit;

public class UploadTests
{
    [Fact]
    public async Task FilesPostedToUploadHandlerAreSavedUnderUserUploads()
    {
        string webRoot = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../TelerikSL2010Q2.Web"));
        string folder = Path.Combine(webRoot, "UserUploads");
        // Port 0 lets the system pick a free port, and the listener is stopped at once so the
        // server can bind it.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        string url = $"http://127.0.0.1:{port}/UploadHandler.ashx";
        string[] names = { Guid.NewGuid() + ".txt", Guid.NewGuid() + ".bin" };
        byte[][] contents = { "first file\n"u8.ToArray(), new byte[] { 0, 1, 2, 255, 13, 10 } };

        using var server = Process.Start("bash", new[] { Path.Combine(webRoot, "serve.sh"), port.ToString() });
        try
        {
            using var http = new HttpClient();
            // The loop makes up to 120 tries half a second apart, about a minute in all. A refused
            // connection or a 502 counts as not ready, and after the last try the test goes on
            // regardless.
            for (int tries = 0; tries < 120; tries++)
            {
                try
                {
                    if ((await http.GetAsync(url)).StatusCode != HttpStatusCode.BadGateway) break;
                }
                catch (HttpRequestException)
                {
                }
                await Task.Delay(500);
            }

            var form = new MultipartFormDataContent();
            form.Add(new ByteArrayContent(contents[0]), "first", names[0]);
            form.Add(new ByteArrayContent(contents[1]), "second", names[1]);
            string answer = await (await http.PostAsync(url, form)).Content.ReadAsStringAsync();
            // The reply has one line per file, giving its name and byte length: 11 for the text
            // and 6 for the binary bytes.
            Assert.Equal($"{names[0]} 11\n{names[1]} 6\n", answer);
            Assert.Equal(contents[0], File.ReadAllBytes(Path.Combine(folder, names[0])));
            Assert.Equal(contents[1], File.ReadAllBytes(Path.Combine(folder, names[1])));

            string[] saved = Directory.GetFiles(folder);
            // This part has no file name, so the handler saves and writes nothing and the folder
            // keeps the same files.
            var noFile = new MultipartFormDataContent { { new StringContent("no file here"), "note" } };
            var response = await http.PostAsync(url, noFile);
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            Assert.Equal("", await response.Content.ReadAsStringAsync());
            Assert.Equal(saved, Directory.GetFiles(folder));
            foreach (var name in names)
            {
                File.Delete(Path.Combine(folder, name));
            }
        }
        finally
        {
            // The whole tree is killed because the server runs under bash.
            server.Kill(entireProcessTree: true);
        }
    }
}
