// Stands in for Unity's UnityWebRequest (and WWWForm): real HTTP, done at once inside SendWebRequest.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));
        }

        public void AddField(string fieldName, int i)
        {
            AddField(fieldName, i.ToString(CultureInfo.InvariantCulture));
        }
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public byte[] data { get; internal set; } = new byte[0];
        public string text { get; internal set; } = "";
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; private set; }

        internal UnityWebRequestAsyncOperation(UnityWebRequest request)
        {
            webRequest = request;
            isDone = true;
        }
    }

    public class UnityWebRequest : IDisposable
    {
        public enum Result { InProgress, Success, ConnectionError, ProtocolError, DataProcessingError }

        private static readonly HttpClient client = new HttpClient(new SocketsHttpHandler { UseProxy = false })
        {
            Timeout = Timeout.InfiniteTimeSpan
        };

        private WWWForm form;
        private bool sent;

        public string url { get; set; }
        public string method { get; set; }
        public int timeout { get; set; }
        public Result result { get; private set; } = Result.InProgress;
        public string error { get; private set; }
        public long responseCode { get; private set; }
        public bool isDone { get; private set; }
        public DownloadHandler downloadHandler { get; set; } = new DownloadHandler();

        public UnityWebRequest(string url, string method)
        {
            this.url = url;
            this.method = method;
        }

        public static UnityWebRequest Get(string uri)
        {
            return new UnityWebRequest(uri, "GET");
        }

        public static UnityWebRequest Post(string uri, WWWForm formData)
        {
            UnityWebRequest request = new UnityWebRequest(uri, "POST");
            request.form = formData ?? new WWWForm();
            return request;
        }

        // Like Unity's: UTF-8, spaces as '+', other unsafe bytes as %xx (lowercase hex).
        public static string EscapeURL(string s)
        {
            if (s == null) return null;
            const string forbidden = "@&;:<>=?\"'/\\!#%+$,{}|^[]`";
            StringBuilder sb = new StringBuilder();
            foreach (byte b in Encoding.UTF8.GetBytes(s))
            {
                if (b == (byte)' ')
                    sb.Append('+');
                else if (b < 32 || b > 126 || forbidden.IndexOf((char)b) >= 0)
                    sb.Append('%').Append(b.ToString("x2"));
                else
                    sb.Append((char)b);
            }
            return sb.ToString();
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (sent)
                throw new InvalidOperationException("UnityWebRequest has already been sent; its properties cannot be modified");
            sent = true;
            Send();
            isDone = true;
            return new UnityWebRequestAsyncOperation(this);
        }

        private void Send()
        {
            using (CancellationTokenSource cts = new CancellationTokenSource())
            {
                if (timeout > 0)
                    cts.CancelAfter(TimeSpan.FromSeconds(timeout));
                try
                {
                    HttpRequestMessage message = new HttpRequestMessage(new HttpMethod(method), url);
                    if (form != null)
                        message.Content = new FormUrlEncodedContent(form.fields);
                    using (HttpResponseMessage response = client.Send(message, cts.Token))
                    using (MemoryStream body = new MemoryStream())
                    {
                        response.Content.ReadAsStream(cts.Token).CopyTo(body);
                        responseCode = (long)response.StatusCode;
                        downloadHandler.data = body.ToArray();
                        downloadHandler.text = Encoding.UTF8.GetString(downloadHandler.data);
                        if (responseCode >= 400)
                        {
                            result = Result.ProtocolError;
                            error = "HTTP/1.1 " + responseCode + " " + response.ReasonPhrase;
                        }
                        else
                        {
                            result = Result.Success;
                        }
                    }
                }
                catch (OperationCanceledException)
                {
                    result = Result.ConnectionError;
                    error = "Request timeout";
                }
                catch (Exception e) when (e is HttpRequestException || e is IOException)
                {
                    result = Result.ConnectionError;
                    error = "Cannot connect to destination host";
                }
                catch (Exception e) when (e is UriFormatException || e is InvalidOperationException || e is NotSupportedException)
                {
                    result = Result.ConnectionError;
                    error = "Cannot resolve destination host";
                }
            }
        }

        public void Dispose()
        {
        }
    }
}
