// Stand-in for Unity's WWW and WWWForm: a real HTTP GET, or a form POST, run with .NET's HttpClient,
// which honours the http_proxy setting. A coroutine's `yield return www` waits until it is done.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW
    {
        readonly Task<(string text, string error)> request;

        public WWW(string url) : this(url, null) { }

        public WWW(string url, WWWForm form) => request = Fetch(url, form);

        static async Task<(string, string)> Fetch(string url, WWWForm form)
        {
            try
            {
                using (HttpClient client = new HttpClient())
                {
                    HttpResponseMessage response = form == null
                        ? await client.GetAsync(url)
                        : await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
                    string body = await response.Content.ReadAsStringAsync();
                    return (body, response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase);
                }
            }
            catch (Exception e)
            {
                return ("", e.Message);
            }
        }

        public bool isDone => request.IsCompleted;
        public string text => isDone ? request.Result.text : "";
        /// <summary>Null on success, else the failure or the HTTP status.</summary>
        public string error => isDone ? request.Result.error : null;
    }

    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value));
    }
}
