// Stand-in for Unity's UnityEngine.Networking.UnityWebRequest over HttpClient: the operation completes on the first frame after the response arrived.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public partial class DownloadHandler : IDisposable
    {
        internal byte[] m_data;

        public byte[] data { get { return m_data; } }
        public string text { get { return m_data == null ? null : Encoding.UTF8.GetString(m_data); } }
        public bool isDone { get; internal set; }
        public void Dispose() { }
    }

    public partial class DownloadHandlerBuffer : DownloadHandler { }

    public partial class UploadHandler : IDisposable
    {
        internal byte[] m_data;
        public byte[] data { get { return m_data; } }
        public string contentType { get; set; }
        public void Dispose() { }
    }

    public partial class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data) { m_data = data; }
    }

    public partial class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; internal set; }
    }

    public partial class UnityWebRequest : IDisposable
    {
        public const string kHttpVerbGET = "GET";
        public const string kHttpVerbHEAD = "HEAD";
        public const string kHttpVerbPOST = "POST";
        public const string kHttpVerbPUT = "PUT";
        public const string kHttpVerbCREATE = "CREATE";
        public const string kHttpVerbDELETE = "DELETE";

        private static readonly HttpClient s_client = new HttpClient { Timeout = System.Threading.Timeout.InfiniteTimeSpan };
        private readonly Dictionary<string, string> m_headers = new Dictionary<string, string>();
        private Dictionary<string, string> m_responseHeaders = new Dictionary<string, string>();
        private CancellationTokenSource m_cancel;
        private bool m_sent;

        public UnityWebRequest() : this(null, kHttpVerbGET) { }
        public UnityWebRequest(string url) : this(url, kHttpVerbGET) { }
        public UnityWebRequest(string url, string method) : this(url, method, null, null) { }

        public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler)
        {
            this.url = url;
            this.method = method;
            this.downloadHandler = downloadHandler;
            this.uploadHandler = uploadHandler;
        }

        public string url { get; set; }
        public string method { get; set; }
        /// <summary>Seconds; 0 waits forever.</summary>
        public int timeout { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public UploadHandler uploadHandler { get; set; }
        public bool isDone { get; private set; }
        public bool isNetworkError { get; private set; }
        public bool isHttpError { get { return responseCode >= 400; } }
        public long responseCode { get; private set; }
        public string error { get; private set; }
        public float downloadProgress { get { return isDone ? 1f : 0f; } }
        public float uploadProgress { get { return isDone ? 1f : 0f; } }
        public bool disposeDownloadHandlerOnDispose { get; set; }
        public bool disposeUploadHandlerOnDispose { get; set; }

        public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri, kHttpVerbGET, new DownloadHandlerBuffer(), null); }

        public static UnityWebRequest Delete(string uri) { return new UnityWebRequest(uri, kHttpVerbDELETE); }

        public static UnityWebRequest Head(string uri) { return new UnityWebRequest(uri, kHttpVerbHEAD); }

        /// <summary>A form post: the body is sent url-encoded as given.</summary>
        public static UnityWebRequest Post(string uri, string postData)
        {
            var upload = new UploadHandlerRaw(Encoding.UTF8.GetBytes(postData ?? "")) { contentType = "application/x-www-form-urlencoded" };
            return new UnityWebRequest(uri, kHttpVerbPOST, new DownloadHandlerBuffer(), upload);
        }

        public static UnityWebRequest Put(string uri, string bodyData)
        {
            return new UnityWebRequest(uri, kHttpVerbPUT, new DownloadHandlerBuffer(), new UploadHandlerRaw(Encoding.UTF8.GetBytes(bodyData ?? "")));
        }

        public static UnityWebRequest Put(string uri, byte[] bodyData)
        {
            return new UnityWebRequest(uri, kHttpVerbPUT, new DownloadHandlerBuffer(), new UploadHandlerRaw(bodyData));
        }

        public void SetRequestHeader(string name, string value) { m_headers[name] = value; }

        public string GetRequestHeader(string name) { string v; return m_headers.TryGetValue(name, out v) ? v : null; }

        public string GetResponseHeader(string name)
        {
            return m_responseHeaders.Where(e => string.Equals(e.Key, name, StringComparison.OrdinalIgnoreCase)).Select(e => e.Value).FirstOrDefault();
        }

        public Dictionary<string, string> GetResponseHeaders() { return new Dictionary<string, string>(m_responseHeaders); }

        /// <summary>Starts the request; the operation is done on the first frame after the response (or failure) arrived.</summary>
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (m_sent) throw new InvalidOperationException("UnityWebRequest has already been sent");
            m_sent = true;
            var op = new UnityWebRequestAsyncOperation { webRequest = this };
            m_cancel = timeout > 0 ? new CancellationTokenSource(TimeSpan.FromSeconds(timeout)) : new CancellationTokenSource();
            var task = Send(m_cancel.Token);
            AsyncOperation.Track(op, () =>
            {
                if (!task.IsCompleted) return false;
                isDone = true;
                if (downloadHandler != null) downloadHandler.isDone = true;
                return true;
            });
            return op;
        }

        private async Task Send(CancellationToken token)
        {
            try
            {
                var request = new HttpRequestMessage(new HttpMethod(method ?? kHttpVerbGET), url);
                if (uploadHandler != null && uploadHandler.data != null)
                {
                    request.Content = new ByteArrayContent(uploadHandler.data);
                    if (uploadHandler.contentType != null)
                        request.Content.Headers.TryAddWithoutValidation("Content-Type", uploadHandler.contentType);
                }
                foreach (var h in m_headers)
                {
                    if (!request.Headers.TryAddWithoutValidation(h.Key, h.Value) && request.Content != null)
                    {
                        request.Content.Headers.Remove(h.Key);
                        request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    }
                }
                using (var response = await s_client.SendAsync(request, token).ConfigureAwait(false))
                {
                    var body = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    var headers = new Dictionary<string, string>();
                    foreach (var h in response.Headers.Concat(response.Content.Headers)) headers[h.Key] = string.Join(", ", h.Value);
                    m_responseHeaders = headers;
                    responseCode = (long)response.StatusCode;
                    if (downloadHandler != null) downloadHandler.m_data = body;
                    if (responseCode >= 400) error = "HTTP/1.1 " + responseCode + " " + response.ReasonPhrase;
                }
            }
            catch (OperationCanceledException)
            {
                isNetworkError = true;
                error = m_cancel != null && m_cancel.IsCancellationRequested && timeout > 0 ? "Request timeout" : "Request aborted";
            }
            catch (Exception e)
            {
                isNetworkError = true;
                error = e.InnerException != null ? e.InnerException.Message : e.Message;
            }
        }

        public void Abort()
        {
            if (m_cancel != null) m_cancel.Cancel();
        }

        public void Dispose()
        {
            if (m_cancel != null) m_cancel.Dispose();
            m_cancel = null;
        }
    }
}
