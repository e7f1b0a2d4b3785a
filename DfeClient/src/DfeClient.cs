/*
 * Gives instances a shared HttpClient and a base URL, which is local by default unless passed to
 * the constructor.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;

namespace DfeClient
{
    public class DfeClient
    {
        protected static HttpClient Client => lazyClient.Value;
        /// <summary>
        /// Built once, on the first access to Client; its five-minute timeout and JSON Accept
        /// header apply to every request sent through it.
        /// </summary>
        private static readonly Lazy<HttpClient> lazyClient = new(() => new HttpClient
        {
            Timeout = TimeSpan.FromMinutes(5),
            DefaultRequestHeaders =
            {
                Accept = { new MediaTypeWithQualityHeaderValue("application/json") }
            }
        });
        internal string UrlBase { get; set; } = "http://localhost:9000/";


        public DfeClient()
        {
        }

        public DfeClient(string url)
        {
            UrlBase = url;
        }
    }
}
