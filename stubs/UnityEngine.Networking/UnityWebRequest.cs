// Stand-in for UnityEngine.Networking: real HTTP (and file://) through System.Net.Http; a request completes at the end of the frame that sent it, so that runs repeat.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        private static readonly HttpClient Client = new HttpClient();
        private readonly Dictionary<string, string> _headers = new Dictionary<string, string>();

        private readonly string _url;
        private readonly string _method;
        private long _responseCode;
        public UploadHandler uploadHandler;
        public DownloadHandler downloadHandler;

        public UnityWebRequest(string url, string method)
        {
            _url = url;
            _method = method;
        }

        public string error { get; private set; }

        public bool isNetworkError
        {
            get { return error != null && _responseCode == 0; }
        }

        public bool isHttpError
        {
            get { return _responseCode >= 400; }
        }

        public void SetRequestHeader(string name, string value)
        {
            _headers[name] = value;
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            UnityWebRequestAsyncOperation op = new UnityWebRequestAsyncOperation();
            // The fetch starts on a worker thread at once, but the end-of-frame callback below
            // reads task.Result, which blocks that frame until the response has arrived; Unity
            // instead leaves the operation pending across frames.
            Task<KeyValuePair<long, byte[]>> task = Task.Run(Fetch);
            EngineHost.AtEndOfFrame(() =>
            {
                try
                {
                    _responseCode = task.Result.Key;
                    if (downloadHandler != null)
                    {
                        downloadHandler.data = task.Result.Value;
                    }
                    if (isHttpError)
                    {
                        error = "HTTP/1.1 " + _responseCode;
                    }
                }
                catch (AggregateException e)
                {
                    error = e.InnerException.Message;
                }
                op.Complete();
            });
            return op;
        }

        private async Task<KeyValuePair<long, byte[]>> Fetch()
        {
            Uri uri = new Uri(_url);
            if (uri.IsFile)
            {
                return new KeyValuePair<long, byte[]>(0, File.ReadAllBytes(uri.LocalPath));
            }
            using (HttpRequestMessage message = new HttpRequestMessage(new HttpMethod(_method), uri))
            {
                if (uploadHandler != null)
                {
                    message.Content = new ByteArrayContent(uploadHandler.data ?? new byte[0]);
                }
                foreach (KeyValuePair<string, string> header in _headers)
                {
                    if (!message.Headers.TryAddWithoutValidation(header.Key, header.Value) && message.Content != null)
                    {
                        message.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
                    }
                }
                using (HttpResponseMessage response = await Client.SendAsync(message))
                {
                    return new KeyValuePair<long, byte[]>((long)response.StatusCode, await response.Content.ReadAsByteArrayAsync());
                }
            }
        }

        /// <summary>
        /// Does nothing here; no per-request resource needs releasing, since every request shares
        /// one HttpClient.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
    }

    public class UploadHandler
    {
        internal byte[] data;
    }

    public class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data)
        {
            this.data = data;
        }
    }

    public class DownloadHandler
    {
        internal byte[] data;

        public string text
        {
            get { return data == null ? string.Empty : Encoding.UTF8.GetString(data); }
        }
    }

    public class DownloadHandlerBuffer : DownloadHandler
    {
    }
}
