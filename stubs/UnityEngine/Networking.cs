// Stand-in for Unity's UnityWebRequest (UnityEngine.Networking): a real HTTP GET done with
// HttpClient on a task; the returned AsyncOperation is done when the request has finished.
// Nothing is faked: with no server the request ends in its network error.
// HttpClient takes its proxy from the environment (http_proxy, no_proxy), as a player's OS would.
using System;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class DownloadHandler : IDisposable
    {
        internal byte[] bytes;

        public byte[] data { get { return bytes; } }

        public string text { get { return bytes == null ? "" : Encoding.UTF8.GetString(bytes); } }

        public bool isDone { get; internal set; }

        public void Dispose() { }
    }

    public class DownloadHandlerBuffer : DownloadHandler
    {
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal UnityWebRequestAsyncOperation(UnityWebRequest request)
        {
            webRequest = request;
        }

        public UnityWebRequest webRequest { get; private set; }

        public override bool isDone { get { return webRequest.isDone; } }

        public override float progress { get { return webRequest.isDone ? 1f : 0f; } }
    }

    public class UnityWebRequest : IDisposable
    {
        public const string kHttpVerbGET = "GET";

        /// <summary>
        /// Every request gets a 60-second timeout, unlike Unity, where UnityWebRequest.timeout is 0
        /// by default and means no timeout.
        /// </summary>
        private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(60) };

        private readonly CancellationTokenSource cancel = new CancellationTokenSource();
        private volatile bool done;
        private bool sent;

        public UnityWebRequest(string url, string method)
        {
            this.url = url;
            this.method = method;
        }

        public UnityWebRequest(string url) : this(url, kHttpVerbGET) { }

        public static UnityWebRequest Get(string uri)
        {
            UnityWebRequest req = new UnityWebRequest(uri, kHttpVerbGET);
            req.downloadHandler = new DownloadHandlerBuffer();
            return req;
        }

        public string url { get; set; }
        public string method { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public long responseCode { get; private set; }
        public string error { get; private set; }
        public bool isNetworkError { get; private set; }
        public bool isHttpError { get; private set; }
        public bool isDone { get { return done; } }
        /// <summary>
        /// Progress stays at 0 until the request ends and then becomes 1, here and in the
        /// operation's progress, unlike Unity, which reports it as the body arrives.
        /// </summary>
        public float downloadProgress { get { return done ? 1f : 0f; } }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (sent) throw new InvalidOperationException("UnityWebRequest has already been sent; its field cannot be altered");
            sent = true;
            UnityWebRequestAsyncOperation op = new UnityWebRequestAsyncOperation(this);
            Task.Run(Perform);
            return op;
        }

        private async Task Perform()
        {
            try
            {
                using (HttpRequestMessage msg = new HttpRequestMessage(new HttpMethod(method), url))
                using (HttpResponseMessage resp = await client.SendAsync(msg, cancel.Token).ConfigureAwait(false))
                {
                    byte[] body = await resp.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    responseCode = (long)resp.StatusCode;
                    if (downloadHandler != null) downloadHandler.bytes = body;
                    if (responseCode >= 400)
                    {
                        isHttpError = true;
                        error = "HTTP/1.1 " + responseCode + " " + resp.ReasonPhrase;
                    }
                }
            }
            catch (Exception e)
            {
                isNetworkError = true;
                error = NetworkErrorText(e);
            }
            finally
            {
                if (downloadHandler != null) downloadHandler.isDone = true;
                done = true;
            }
        }

        private string NetworkErrorText(Exception e)
        {
            if (cancel.IsCancellationRequested) return "Request aborted";
            if (e is UriFormatException || e is InvalidOperationException || e is ArgumentException) return "Malformed URL";
            if (e is NotSupportedException) return "Unsupported Protocol";
            if (e is TaskCanceledException) return "Request timeout";
            for (Exception x = e; x != null; x = x.InnerException)
            {
                SocketException se = x as SocketException;
                if (se != null)
                {
                    if (se.SocketErrorCode == SocketError.HostNotFound || se.SocketErrorCode == SocketError.NoData || se.SocketErrorCode == SocketError.TryAgain)
                        return "Cannot resolve destination host";
                    return "Cannot connect to destination host";
                }
            }
            return "Cannot connect to destination host";
        }

        public void Abort()
        {
            cancel.Cancel();
        }

        public void Dispose()
        {
            if (!done) cancel.Cancel();
        }
    }
}
