// Stand-in for Unity's WWW and WWWForm: real HTTP requests through HttpClient, over the device's
// network (hosts), which the host sets.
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
        public void AddField(string fieldName, int value) { AddField(fieldName, value.ToString()); }
    }

    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        /// <summary>The device's network: a request to a host named here goes to the address (host:port) given.</summary>
        public static readonly Dictionary<string, string> hosts = new Dictionary<string, string>();
        volatile bool done;

        public string url { get; }
        public string text { get; private set; } = string.Empty;
        public byte[] bytes { get; private set; } = new byte[0];
        public string error { get; private set; }
        public bool isDone { get { return done; } }

        public WWW(string url) : this(url, null) { }
        public WWW(string url, WWWForm form)
        {
            this.url = url;
            Task.Run(() => Fetch(form == null ? null : new FormUrlEncodedContent(form.fields)));
        }

        async Task Fetch(HttpContent body)
        {
            try
            {
                Uri uri = new Uri(url);
                // Unlike Unity's WWW, which contacts the URL's own host, this stub sends a request
                // whose host is a key of hosts to the mapped address, keeping the scheme, path and
                // query.
                string to = hosts.TryGetValue(uri.Host, out string address) ? uri.Scheme + "://" + address + uri.PathAndQuery : url;
                HttpResponseMessage response = body == null ? await client.GetAsync(to) : await client.PostAsync(to, body);
                bytes = await response.Content.ReadAsByteArrayAsync();
                text = System.Text.Encoding.UTF8.GetString(bytes);
                if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e) { error = e.InnerException?.Message ?? e.Message; }
            done = true;
        }
    }
}
