// Stands in for the Unity engine: UnityEngine.WWW (a file path or file:// URL reads the file, http(s):// goes through HttpClient).
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed partial class WWW : IDisposable
    {
        static readonly HttpClient s_Http = new HttpClient();

        readonly string m_Url;
        Task<byte[]> m_Request;
        byte[] m_Bytes;
        string m_Error;
        AssetBundle m_Bundle;

        public WWW(string url)
        {
            m_Url = url;
            if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
                m_Request = Fetch(url);
            else
            {
                string path = LocalPath(url);
                try { m_Bytes = File.ReadAllBytes(path); }
                catch (Exception) { m_Error = "Couldn't open file " + path; }
            }
        }

        static async Task<byte[]> Fetch(string url)
        {
            using (HttpResponseMessage response = await s_Http.GetAsync(url).ConfigureAwait(false))
            {
                if (!response.IsSuccessStatusCode) throw new HttpRequestException((int)response.StatusCode + " " + response.ReasonPhrase);
                return await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
            }
        }

        // "file:///x", "file://x" and a plain path name the same file.
        static string LocalPath(string url)
        {
            if (!url.StartsWith("file:", StringComparison.OrdinalIgnoreCase)) return url;
            string p = Uri.UnescapeDataString(url.Substring(5)).TrimStart('/');
            return p.Length > 1 && p[1] == ':' ? p : "/" + p;
        }

        void Complete()
        {
            if (m_Request == null || !m_Request.IsCompleted) return;
            if (m_Request.IsFaulted) m_Error = m_Request.Exception.GetBaseException().Message;
            else if (m_Request.IsCanceled) m_Error = "Request canceled";
            else m_Bytes = m_Request.Result;
            m_Request = null;
        }

        public string url { get { return m_Url; } }
        public bool isDone { get { Complete(); return m_Request == null; } }
        /// <summary>
        /// Only 0 or 1; Unity reports how much of the download has arrived.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }
        public string error { get { Complete(); return m_Error; } }
        public byte[] bytes { get { Complete(); return m_Bytes ?? new byte[0]; } }
        public int size { get { return bytes.Length; } }
        public string text { get { return DecodeText(bytes); } }

        // Unity's placeholder for art that cannot be read here: an empty texture of the image's size.
        public Texture2D texture
        {
            get
            {
                byte[] b = bytes;
                bool png = b.Length >= 24 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G';
                return png ? new Texture2D(BigEndian(b, 16), BigEndian(b, 20)) : new Texture2D(8, 8);
            }
        }
        static int BigEndian(byte[] b, int i) { return (b[i] << 24) | (b[i + 1] << 16) | (b[i + 2] << 8) | b[i + 3]; }

        public AssetBundle assetBundle
        {
            get
            {
                // Named from the URL only; the downloaded bytes are never read, while Unity loads
                // the bundle from them.
                if (m_Bundle == null && isDone && m_Error == null) m_Bundle = new AssetBundle(Path.GetFileNameWithoutExtension(LocalPath(m_Url.Split('?')[0])));
                return m_Bundle;
            }
        }

        /// <summary>
        /// The version is ignored and nothing is cached, unlike Unity's versioned bundle cache.
        /// </summary>
        public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }
        public static string EscapeURL(string s) { return System.Web.HttpUtility.UrlEncode(s, Encoding.UTF8); }
        public static string UnEscapeURL(string s) { return System.Web.HttpUtility.UrlDecode(s, Encoding.UTF8); }

        /// <summary>
        /// Only drops references, so a running HTTP fetch goes on; Unity's Dispose aborts the
        /// download.
        /// </summary>
        public void Dispose() { m_Request = null; m_Bytes = null; }

        internal static string DecodeText(byte[] b)
        {
            if (b == null) return "";
            int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
            return Encoding.UTF8.GetString(b, skip, b.Length - skip);
        }
    }
}
