// Stand-in for UnityEngine.WWW and WWWForm: real HTTP through HttpClient, which honours the http_proxy
// environment variable (that setting points the game's web and download hosts at this machine).
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();
        public void AddField(string name, string value) { m_Fields.Add(new KeyValuePair<string, string>(name, value ?? "")); }
        public void AddField(string name, int value) { AddField(name, value.ToString()); }
        internal IEnumerable<KeyValuePair<string, string>> fields { get { return m_Fields; } }
        public byte[] data { get { return new FormUrlEncodedContent(m_Fields).ReadAsByteArrayAsync().Result; } }
    }

    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient s_Client = new HttpClient(new HttpClientHandler { UseProxy = true }) { Timeout = TimeSpan.FromSeconds(20) };
        readonly Task m_Task;
        byte[] m_Bytes = new byte[0];
        string m_Error;
        public string url { get; private set; }

        public WWW(string url) : this(url, (WWWForm)null) { }
        public WWW(string url, WWWForm form)
        {
            this.url = url;
            HttpRequestMessage req = form == null
                ? new HttpRequestMessage(HttpMethod.Get, url)
                : new HttpRequestMessage(HttpMethod.Post, url) { Content = new FormUrlEncodedContent(form.fields) };
            m_Task = Send(req);
        }
        public WWW(string url, byte[] postData)
        {
            this.url = url;
            m_Task = Send(new HttpRequestMessage(HttpMethod.Post, url) { Content = new ByteArrayContent(postData ?? new byte[0]) });
        }

        async Task Send(HttpRequestMessage req)
        {
            try
            {
                using (HttpResponseMessage res = await s_Client.SendAsync(req).ConfigureAwait(false))
                {
                    m_Bytes = await res.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    if (!res.IsSuccessStatusCode) m_Error = (int)res.StatusCode + " " + res.ReasonPhrase;
                }
            }
            catch (Exception e) { m_Error = e.GetBaseException().Message; }
        }

        public bool isDone { get { return m_Task.IsCompleted; } }
        public override bool keepWaiting { get { return !isDone; } }
        /// <summary>
        /// Only 0 before the request ends and 1 after, unlike Unity, whose progress climbs through
        /// fractions while downloading.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }
        public string error { get { return isDone ? m_Error : null; } }
        public byte[] bytes { get { return isDone ? m_Bytes : new byte[0]; } }
        public string text { get { return Encoding.UTF8.GetString(bytes); } }
        public Texture2D texture { get { Texture2D t = new Texture2D(2, 2); t.LoadImage(bytes); return t; } }
        /// <summary>
        /// Gives an empty clip and ignores the downloaded bytes, unlike Unity, which decodes the
        /// response into audio.
        /// </summary>
        public AudioClip audioClip { get { return new AudioClip(); } }
        public static string EscapeURL(string s) { return Uri.EscapeDataString(s); }
        /// <summary>
        /// Empty here, unlike Unity, whose Dispose aborts a request still running.
        /// </summary>
        public void Dispose() { }
    }
}
