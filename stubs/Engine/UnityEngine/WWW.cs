// Stand-in of the Unity engine: WWW. A file:// URL or a plain path is read from disk at once; an http(s) URL
// is fetched with HttpClient on a background thread (GET, or POST of a WWWForm), so that a server on this
// machine can answer while the frames run. A coroutine that yields the WWW waits until it is done.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class WWWForm
    {
        sealed class Field
        {
            internal string m_Name;
            internal string m_Text;
            internal byte[] m_Data;
            internal string m_FileName;
            internal string m_MimeType;
        }

        readonly List<Field> m_Fields = new List<Field>();

        public void AddField(string fieldName, string value)
        {
            m_Fields.Add(new Field { m_Name = fieldName, m_Text = value ?? string.Empty });
        }

        public void AddField(string fieldName, int i)
        {
            AddField(fieldName, i.ToString());
        }

        public void AddBinaryData(string fieldName, byte[] contents, string fileName = null, string mimeType = null)
        {
            m_Fields.Add(new Field { m_Name = fieldName, m_Data = contents ?? new byte[0], m_FileName = fileName ?? "file.dat", m_MimeType = mimeType ?? "application/octet-stream" });
        }

        /// <summary>
        /// The body of the POST: multipart/form-data when the form holds binary data, else url-encoded.
        /// </summary>
        internal HttpContent CreateContent()
        {
            if (!m_Fields.Exists(f => f.m_Data != null))
            {
                List<KeyValuePair<string, string>> pairs = new List<KeyValuePair<string, string>>();
                foreach (Field f in m_Fields)
                {
                    pairs.Add(new KeyValuePair<string, string>(f.m_Name, f.m_Text));
                }
                return new FormUrlEncodedContent(pairs);
            }
            MultipartFormDataContent multipart = new MultipartFormDataContent();
            foreach (Field f in m_Fields)
            {
                if (f.m_Data == null)
                {
                    multipart.Add(new StringContent(f.m_Text, Encoding.UTF8), f.m_Name);
                }
                else
                {
                    ByteArrayContent data = new ByteArrayContent(f.m_Data);
                    data.Headers.ContentType = MediaTypeHeaderValue.Parse(f.m_MimeType);
                    multipart.Add(data, f.m_Name, f.m_FileName);
                }
            }
            return multipart;
        }
    }

    public sealed class WWW : IDisposable, IAsyncWait
    {
        static readonly HttpClient s_Http = new HttpClient();

        readonly string m_Url;
        readonly CancellationTokenSource m_Cancel;
        volatile bool m_Done;
        volatile bool m_Sent;
        byte[] m_Bytes;
        string m_Error;
        Dictionary<string, string> m_Headers = new Dictionary<string, string>();
        AssetBundle m_AssetBundle;

        public WWW(string url)
            : this(url, null)
        {
        }

        public WWW(string url, WWWForm form)
        {
            m_Url = url;
            if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
            {
                m_Cancel = new CancellationTokenSource();
                HttpContent content = form != null ? form.CreateContent() : null;
                CancellationToken token = m_Cancel.Token;
                Task.Run(() => Fetch(content, token));
            }
            else
            {
                string path = url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? Uri.UnescapeDataString(url.Substring(7)) : url;
                try
                {
                    m_Bytes = File.ReadAllBytes(path);
                }
                catch (Exception)
                {
                    m_Error = "Couldn't open file " + path;
                }
                m_Sent = true;
                m_Done = true;
            }
        }

        async Task Fetch(HttpContent content, CancellationToken token)
        {
            Dictionary<string, string> headers = new Dictionary<string, string>();
            try
            {
                using (HttpRequestMessage request = new HttpRequestMessage(content != null ? HttpMethod.Post : HttpMethod.Get, m_Url))
                {
                    request.Content = content;
                    using (HttpResponseMessage response = await s_Http.SendAsync(request, token))
                    {
                        m_Sent = true;
                        headers["STATUS"] = "HTTP/" + response.Version + " " + (int)response.StatusCode + " " + response.ReasonPhrase;
                        foreach (KeyValuePair<string, IEnumerable<string>> h in response.Headers)
                        {
                            headers[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
                        }
                        foreach (KeyValuePair<string, IEnumerable<string>> h in response.Content.Headers)
                        {
                            headers[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
                        }
                        m_Bytes = await response.Content.ReadAsByteArrayAsync(token);
                        if (!response.IsSuccessStatusCode)
                        {
                            m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                m_Error = e is OperationCanceledException ? "aborted" : (e.InnerException ?? e).Message;
            }
            m_Headers = headers;
            m_Done = true;
        }

        public string url
        {
            get { return m_Url; }
        }

        public bool isDone
        {
            get { return m_Done; }
        }

        bool IAsyncWait.IsDone
        {
            get { return m_Done; }
        }

        public float progress
        {
            get { return m_Done ? 1f : 0f; }
        }

        public float uploadProgress
        {
            get { return m_Sent ? 1f : 0f; }
        }

        /// <summary>
        /// Null while loading and on success; else what went wrong.
        /// </summary>
        public string error
        {
            get { return m_Done ? m_Error : null; }
        }

        /// <summary>
        /// Empty until done.
        /// </summary>
        public byte[] bytes
        {
            get { return m_Done && m_Bytes != null ? m_Bytes : new byte[0]; }
        }

        public string text
        {
            get { return AssetFile.Decode(bytes) ?? Encoding.UTF8.GetString(bytes); }
        }

        /// <summary>
        /// The response's headers, names in capitals, the status line under STATUS.
        /// </summary>
        public Dictionary<string, string> responseHeaders
        {
            get { return m_Done ? m_Headers : new Dictionary<string, string>(); }
        }

        /// <summary>
        /// A new texture of the loaded image each time it is read.
        /// </summary>
        public Texture2D texture
        {
            get
            {
                Texture2D t = new Texture2D(2, 2, TextureFormat.ARGB32, false);
                t.LoadImage(bytes);
                return t;
            }
        }

        public AudioClip audioClip
        {
            get { return GetAudioClip(true); }
        }

        /// <summary>
        /// A blank clip, as long as the WAV or Ogg Vorbis sound in the bytes says.
        /// </summary>
        public AudioClip GetAudioClip(bool threeD, bool stream = false, AudioType audioType = AudioType.UNKNOWN)
        {
            return AudioClip.FromBytes(bytes, AssetName());
        }

        /// <summary>
        /// The bundle of the loaded bytes, its asset named after the URL's file; null until done or on error.
        /// </summary>
        public AssetBundle assetBundle
        {
            get
            {
                if (!m_Done || m_Error != null || m_Bytes == null)
                {
                    return null;
                }
                if (m_AssetBundle == null)
                {
                    m_AssetBundle = new AssetBundle(m_Bytes, AssetName());
                }
                return m_AssetBundle;
            }
        }

        string AssetName()
        {
            string path = m_Url;
            int query = path.IndexOfAny(new char[] { '?', '#' });
            if (query >= 0)
            {
                path = path.Substring(0, query);
            }
            return Path.GetFileNameWithoutExtension(Uri.UnescapeDataString(path));
        }

        /// <summary>
        /// Stops a request still running and lets go of the data.
        /// </summary>
        public void Dispose()
        {
            if (m_Cancel != null && !m_Done)
            {
                m_Cancel.Cancel();
            }
            m_Bytes = null;
        }
    }
}
