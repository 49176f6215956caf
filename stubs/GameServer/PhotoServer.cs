// Stand-in of the photo server: HTTP on 127.0.0.1 (DownloadPort of res/ServerSetting.txt), the two paths of
// the client's PhotoLoader. Photos are kept in memory by role and photo type.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace GameServer
{
    public class PhotoServer
    {
        private const string UploadPath = "/AndroidServer/servlet/HttpServlet";
        private const string DownloadPath = "/AndroidServer/servlet/HttpDownLoadServlet";

        private readonly HttpListener m_Listener = new HttpListener();
        private readonly Dictionary<string, byte[]> m_Photos = new Dictionary<string, byte[]>();

        public PhotoServer(int port)
        {
            m_Listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        }

        public void Start()
        {
            m_Listener.Start();
            Thread thread = new Thread(Run);
            thread.IsBackground = true;
            thread.Start();
        }

        private void Run()
        {
            while (m_Listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = m_Listener.GetContext();
                }
                catch (HttpListenerException)
                {
                    return;
                }
                try
                {
                    Handle(context);
                }
                catch (Exception e)
                {
                    Log.Write("photo request failed: " + e.Message);
                    context.Response.StatusCode = 500;
                    context.Response.Close();
                }
            }
        }

        private void Handle(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            byte[] body;
            using (MemoryStream ms = new MemoryStream())
            {
                request.InputStream.CopyTo(ms);
                body = ms.ToArray();
            }
            bool result = false;
            byte[] answer = new byte[0];
            if (request.Url.AbsolutePath == UploadPath)
            {
                // the fields are in the query; the photo is the form's part "textureBytes"
                string key = Key(request.QueryString["roleId"], request.QueryString["textureType"]);
                byte[] photo = Part(body, request.ContentType, "textureBytes");
                result = photo != null && XQMD5.GetByteMd5String(photo) == request.QueryString["textureMD5"];
                if (result)
                {
                    lock (m_Photos)
                    {
                        m_Photos[key] = photo;
                    }
                }
                Log.Write("photo upload " + key + ": " + result);
            }
            else if (request.Url.AbsolutePath == DownloadPath)
            {
                Dictionary<string, string> fields = Fields(Encoding.UTF8.GetString(body));
                string key = Key(Get(fields, "roleId"), Get(fields, "textureType"));
                lock (m_Photos)
                {
                    result = m_Photos.TryGetValue(key, out answer);
                }
                if (!result)
                {
                    answer = new byte[0];
                }
                Log.Write("photo download " + key + ": " + result);
            }
            else
            {
                context.Response.StatusCode = 404;
            }
            context.Response.AddHeader("RESULT", result ? "true" : "false");
            context.Response.ContentLength64 = answer.Length;
            context.Response.OutputStream.Write(answer, 0, answer.Length);
            context.Response.Close();
        }

        private static string Key(string roleId, string type)
        {
            return roleId + "_" + type;
        }

        private static string Get(Dictionary<string, string> fields, string name)
        {
            string value;
            return fields.TryGetValue(name, out value) ? value : string.Empty;
        }

        private static Dictionary<string, string> Fields(string urlEncoded)
        {
            Dictionary<string, string> fields = new Dictionary<string, string>();
            foreach (string pair in urlEncoded.Split('&'))
            {
                int eq = pair.IndexOf('=');
                if (eq > 0)
                {
                    fields[WebUtility.UrlDecode(pair.Substring(0, eq))] = WebUtility.UrlDecode(pair.Substring(eq + 1));
                }
            }
            return fields;
        }

        /// <summary>
        /// The bytes of the named part of a multipart/form-data body, or null.
        /// </summary>
        private static byte[] Part(byte[] body, string contentType, string name)
        {
            int at = contentType == null ? -1 : contentType.IndexOf("boundary=", StringComparison.Ordinal);
            if (at < 0)
            {
                return null;
            }
            string boundary = "--" + contentType.Substring(at + 9).Trim('"');
            string text = Encoding.Latin1.GetString(body);
            int part = text.IndexOf("name=" + name, StringComparison.Ordinal);
            if (part < 0)
            {
                part = text.IndexOf("name=\"" + name + "\"", StringComparison.Ordinal);
            }
            if (part < 0)
            {
                return null;
            }
            int start = text.IndexOf("\r\n\r\n", part, StringComparison.Ordinal) + 4;
            int end = text.IndexOf("\r\n" + boundary, start, StringComparison.Ordinal);
            if (start < 4 || end < 0)
            {
                return null;
            }
            byte[] data = new byte[end - start];
            Array.Copy(body, start, data, 0, data.Length);
            return data;
        }
    }
}
