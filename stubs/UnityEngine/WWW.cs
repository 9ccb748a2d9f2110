// Stand-in for the Unity engine (UnityEngine.WWW): a real HTTP GET through HttpClient, run on the thread pool and
// polled on the main thread. The constructor waits up to 10 s of real time for it: frames here run faster than real
// time, and the game times a request out by frame time. The proxy is the http_proxy environment variable (or
// HTTP_PROXY) as it is when the request is made; without one the request goes direct.
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        volatile bool m_Done;
        string m_Error;
        string m_Text = "";

        public WWW(string url)
        {
            string proxy = Environment.GetEnvironmentVariable("http_proxy");
            if (string.IsNullOrEmpty(proxy)) proxy = Environment.GetEnvironmentVariable("HTTP_PROXY");
            Task.Run(() => Get(url, proxy)).Wait(TimeSpan.FromSeconds(10));
        }

        async Task Get(string url, string proxy)
        {
            string error = null, text = "";
            try
            {
                var handler = new HttpClientHandler();
                if (string.IsNullOrEmpty(proxy)) handler.UseProxy = false;
                else
                {
                    handler.Proxy = new WebProxy(proxy);
                    handler.UseProxy = true;
                }
                using (var client = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(60) })
                using (HttpResponseMessage response = await client.GetAsync(url).ConfigureAwait(false))
                {
                    text = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                error = e.Message;
            }
            m_Error = error;
            m_Text = text;
            m_Done = true;
        }

        public bool isDone { get { return m_Done; } }

        /// <summary>Null while running and on success; the failure otherwise.</summary>
        public string error { get { return m_Done ? m_Error : null; } }

        /// <summary>The body once done ("" before).</summary>
        public string text { get { return m_Done ? m_Text : ""; } }

        /// <summary>Nothing to release: the GET above holds its own client.</summary>
        public void Dispose() { }
    }
}
