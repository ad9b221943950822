// Stand-in for the Unity engine's UnityWebRequest: a web request, sent for real over HTTP with
// .NET's HttpClient; its operation is done on the first frame after the answer is in.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        static readonly HttpClient s_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        volatile bool m_Done;
        string m_Error;

        public UnityWebRequest(string url, string method)
        {
            this.url = url;
            this.method = method;
        }

        public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri, "GET") { downloadHandler = new DownloadHandler() }; }

        public string url { get; set; }

        public string method { get; set; }

        public DownloadHandler downloadHandler { get; set; }

        public long responseCode { get; private set; }

        public bool isDone { get { return m_Done; } }

        /// <summary>Null when the request succeeded; else what went wrong.</summary>
        public string error { get { return m_Done ? m_Error : null; } }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            var op = new UnityWebRequestAsyncOperation();
            Task.Run(Fetch);
            EngineLoop.When(() => m_Done, op.Complete);
            return op;
        }

        async Task Fetch()
        {
            try
            {
                using (var response = await s_Client.SendAsync(new HttpRequestMessage(new HttpMethod(method), url)).ConfigureAwait(false))
                {
                    responseCode = (long)response.StatusCode;
                    var body = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    if (downloadHandler != null) downloadHandler.m_Data = body;
                    if (!response.IsSuccessStatusCode) m_Error = "HTTP/1.1 " + responseCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                m_Error = e is TaskCanceledException ? "Request timeout" : e.Message;
            }
            m_Done = true;
        }

        public void Dispose() { }
    }
}
