// Stand-in for Unity (UnityEngine.Networking): web requests on a device with no network: each one ends with a connection error.
using System;

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public string text { get; protected set; }
    }

    public sealed class DownloadHandlerFile : DownloadHandler
    {
        public DownloadHandlerFile(string path, bool append)
        {
        }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
    }

    public class UnityWebRequest : IDisposable
    {
        public enum Result
        {
            InProgress,
            Success,
            ConnectionError,
            ProtocolError,
            DataProcessingError
        }

        public UnityWebRequest(string url, string method)
        {
            this.url = url;
            this.method = method;
        }

        public string url { get; set; }

        public string method { get; set; }

        public int timeout { get; set; }

        public DownloadHandler downloadHandler { get; set; } = new DownloadHandler();

        public Result result { get; private set; }

        public string error { get; private set; }

        public long responseCode => 0;

        public bool isNetworkError => result == Result.ConnectionError;

        public bool isHttpError => result == Result.ProtocolError;

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri, "GET");

        /// <summary>
        /// bodyData is dropped here, whereas Unity's Put uploads it as the request body.
        /// </summary>
        public static UnityWebRequest Put(string uri, string bodyData) => new UnityWebRequest(uri, "PUT");

        /// <summary>
        /// Headers are discarded, whereas Unity sends them with the request.
        /// </summary>
        public void SetRequestHeader(string name, string value)
        {
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            result = Result.ConnectionError;
            error = "Cannot resolve destination host";
            Debug.Log($"UnityWebRequest {method} {url}: {error}");
            var operation = new UnityWebRequestAsyncOperation();
            operation.Complete();
            return operation;
        }

        public void Dispose()
        {
        }
    }
}
