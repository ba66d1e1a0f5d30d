// Stand-in for the update service, which can't be had here: answers each POSTed CheckUpdateRequest
// with a CheckUpdateResult, an update being available when the request's AppVersion is older than
// the latest version.
// Usage: UpdateService.exe <url prefix> <latest version> <url of the update> <its parameters>
using System;
using System.IO;
using System.Net;
using System.Text;
using Anywhere.SetupApp.Serialization;

namespace Anywhere.SetupApp.UpdateService
{
    static class Program
    {
        static void Main(string[] args)
        {
            var latest = new Version(args[1]);
            var listener = new HttpListener();
            listener.Prefixes.Add(args[0]);
            listener.Start();
            Console.WriteLine("Update service on " + args[0] + ", latest version " + latest);

            while (true)
            {
                var context = listener.GetContext();
                CheckUpdateRequest request;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                {
                    request = JsonUtil.Deserialize<CheckUpdateRequest>(reader.ReadToEnd());
                }

                var result = new CheckUpdateResult { Message = "Version " + latest + " is the latest." };
                if (new Version(request.AppVersion) < latest)
                {
                    result.Available = true;
                    result.Message = "Version " + latest + " is available. Install it now?";
                    result.Url = args[2];
                    result.Parameters = args[3];
                }

                byte[] reply = Encoding.UTF8.GetBytes(JsonUtil.Serialize(result));
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(reply, 0, reply.Length);
                context.Response.Close();
            }
        }
    }
}
