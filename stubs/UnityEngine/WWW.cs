// Stand-in for Unity's WWW (UnityEngine): a real HTTP GET through HttpClient, which honours the
// http_proxy setting (HttpClient.DefaultProxy).
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW
    {
        readonly Task<string> request;
        string body;
        string failure;

        public WWW(string url)
        {
            request = Fetch(url);
        }

        static async Task<string> Fetch(string url)
        {
            using (HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) })
            using (HttpResponseMessage response = await client.GetAsync(url).ConfigureAwait(false))
            {
                response.EnsureSuccessStatusCode();
                return await response.Content.ReadAsStringAsync().ConfigureAwait(false);
            }
        }

        /// <summary>Blocks until the answer is in, so that a frame waiting on it resumes at once.</summary>
        internal void WaitUntilDone()
        {
            if (body != null || failure != null)
            {
                return;
            }
            try
            {
                body = request.GetAwaiter().GetResult();
            }
            catch (Exception e)
            {
                failure = (e is AggregateException a ? a.InnerException : e).Message;
                body = "";
            }
        }

        public string text
        {
            get
            {
                WaitUntilDone();
                return body;
            }
        }

        public string error
        {
            get
            {
                WaitUntilDone();
                return failure;
            }
        }
    }
}
