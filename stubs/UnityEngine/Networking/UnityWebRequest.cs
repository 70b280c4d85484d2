// Stand-in for Unity's UnityEngine.Networking.UnityWebRequest over HttpClient: a GET whose operation completes on the first frame after the response arrived.
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public partial class DownloadHandler
    {
        internal byte[] m_data;

        public string text { get { return m_data == null ? null : Encoding.UTF8.GetString(m_data); } }

        public byte[] data { get { return m_data; } }
    }

    public partial class UnityWebRequest
    {
        private static readonly HttpClient s_client = new HttpClient();
        private readonly string m_url;

        private UnityWebRequest(string url)
        {
            m_url = url;
            downloadHandler = new DownloadHandler();
        }

        public DownloadHandler downloadHandler { get; private set; }
        /// <summary>No response came (refused, unreachable...); error says why.</summary>
        public bool isNetworkError { get; private set; }
        public bool isHttpError { get { return responseCode >= 400; } }
        public long responseCode { get; private set; }
        public string error { get; private set; }

        public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri); }

        public AsyncOperation SendWebRequest()
        {
            var task = Fetch();
            var op = new AsyncOperation();
            AsyncOperation.Track(op, () => task.IsCompleted);
            return op;
        }

        private async Task Fetch()
        {
            try
            {
                using (var response = await s_client.GetAsync(m_url).ConfigureAwait(false))
                {
                    downloadHandler.m_data = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    responseCode = (long)response.StatusCode;
                }
            }
            catch (Exception e)
            {
                isNetworkError = true;
                error = e.InnerException != null ? e.InnerException.Message : e.Message;
            }
        }

        /// <summary>
        /// Dispose does nothing in this stub, unlike Unity, where it releases the request's native
        /// resources.
        /// </summary>
        public void Dispose() { }
    }
}
