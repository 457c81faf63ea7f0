// Stand-in for Unity's WWW and WWWForm: a real HTTP GET, or a form POST, through HttpClient, which follows the
// machine's http_proxy setting. A coroutine that yields it resumes once the answer is in.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }

        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
    }

    public class WWW
    {
        private static HttpClient client;
        private readonly Task<string[]> request;

        public WWW(string url) : this(url, null) { }

        public WWW(string url, WWWForm form)
        {
            if (client == null) client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
            request = Task.Run(async () =>
            {
                try
                {
                    HttpResponseMessage answer = form == null ? await client.GetAsync(url) : await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
                    answer.EnsureSuccessStatusCode();
                    return new[] { await answer.Content.ReadAsStringAsync(), null };
                }
                catch (Exception e)
                {
                    return new[] { string.Empty, e.Message };
                }
            });
        }

        // Form encoding, as a query string takes it: a space becomes '+', '&', '=', '?' and the like %XX.
        public static string EscapeURL(string s) { return System.Net.WebUtility.UrlEncode(s); }

        public bool isDone { get { return request.IsCompleted; } }
        public string text { get { return request.Result[0]; } }
        public string error { get { return request.Result[1]; } }

        internal void Wait() { request.Wait(); }
    }
}
