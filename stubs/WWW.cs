// Stand-in for the engine's web requests: a real HTTP GET, or a POST of the form's fields, made
// when the WWW is created; it is done at once. A failed request leaves the text empty.
using System;
using System.Collections.Generic;
using System.Net.Http;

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
        static HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        public string text { get; private set; }
        public bool isDone { get { return true; } }

        public WWW(string url, WWWForm form = null)
        {
            HttpRequestMessage request = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, url);
            if (form != null) request.Content = new FormUrlEncodedContent(form.fields);
            try
            {
                text = client.Send(request).Content.ReadAsStringAsync().Result;
            }
            catch (Exception e)
            {
                Debug.Log("WWW " + url + ": " + e.Message);
                text = string.Empty;
            }
        }
    }
}
