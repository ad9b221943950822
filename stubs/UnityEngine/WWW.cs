// Stand-in for the Unity engine's WWW: a web request, sent for real over HTTP with .NET's
// HttpClient (a GET, or a POST of a WWWForm); a coroutine that yields it goes on when the answer (or the error) is in.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient s_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        readonly Task m_Request;
        byte[] m_Bytes = new byte[0];
        string m_Error;

        public WWW(string url)
        {
            this.url = url;
            m_Request = Fetch(url, null);
        }

        /// <summary>Posts the form to the address.</summary>
        public WWW(string url, WWWForm form)
        {
            this.url = url;
            m_Request = Fetch(url, form);
        }

        public string url { get; }

        public bool isDone { get { return m_Request.IsCompleted; } }

        public override bool keepWaiting { get { return !isDone; } }

        /// <summary>Null when the request succeeded; else what went wrong.</summary>
        public string error { get { return isDone ? m_Error : null; } }

        public byte[] bytes { get { return isDone ? m_Bytes : new byte[0]; } }

        public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }

        public Texture2D texture
        {
            get
            {
                var t = new Texture2D(2, 2);
                LoadImageIntoTexture(t);
                return t;
            }
        }

        /// <summary>The downloaded bundle; null until it is in, or when the request failed.</summary>
        public AssetBundle assetBundle
        {
            get { return isDone && m_Error == null ? new AssetBundle { name = url } : null; }
        }

        public void LoadImageIntoTexture(Texture2D texture) { texture.LoadImage(bytes); }

        public static string EscapeURL(string s) { return Uri.EscapeDataString(s ?? string.Empty).Replace("%20", "+"); }

        public void Dispose() { }

        async Task Fetch(string address, WWWForm form)
        {
            try
            {
                using (var response = await (form == null ? s_Client.GetAsync(address) : s_Client.PostAsync(address, form.Content)).ConfigureAwait(false))
                {
                    m_Bytes = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    if (!response.IsSuccessStatusCode) m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                m_Error = e is TaskCanceledException ? "Request timeout" : e.Message;
            }
        }
    }
}
