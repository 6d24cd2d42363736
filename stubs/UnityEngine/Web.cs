// Stand-in for Unity's WWW and UnityWebRequest: file:// URLs read from disk, http(s) through
// .NET's HttpClient; a failure sets error, and isHttpError for an HTTP error status, else isNetworkError.
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine.Networking;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly Task<byte[]> m_task;

        public WWW(string url)
        {
            m_task = UnityWebRequest.Fetch(url);
        }

        public override bool keepWaiting => !isDone;
        public bool isDone => m_task.IsCompleted;
        public string error => m_task.IsFaulted ? m_task.Exception.InnerException.Message : null;
        public byte[] bytes => m_task.IsCompletedSuccessfully ? m_task.Result : new byte[0];

        public Texture2D texture
        {
            get
            {
                Texture2D tex = new Texture2D(2, 2);
                tex.LoadImage(bytes);
                return tex;
            }
        }

        public void Dispose()
        {
        }
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public byte[] data { get; internal set; }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
    }

    public class UnityWebRequest : IDisposable
    {
        static readonly HttpClient s_client = new HttpClient();
        readonly string m_url;

        UnityWebRequest(string url)
        {
            m_url = url;
        }

        public DownloadHandler downloadHandler { get; } = new DownloadHandler();
        public string error { get; private set; }
        public bool isNetworkError => error != null && !isHttpError;
        public bool isHttpError { get; private set; }

        public static UnityWebRequest Get(string url)
        {
            return new UnityWebRequest(url);
        }

        public UnityWebRequestAsyncOperation Send()
        {
            UnityWebRequestAsyncOperation op = new UnityWebRequestAsyncOperation();
            Fetch(m_url).ContinueWith(t =>
            {
                if (t.IsFaulted)
                {
                    error = t.Exception.InnerException.Message;
                    isHttpError = (t.Exception.InnerException as HttpRequestException)?.StatusCode != null;
                }
                else
                {
                    // On an HTTP error status the data stays null here, while Unity's download
                    // handler still holds the response body.
                    downloadHandler.data = t.Result;
                }
                op.isDone = true;
            }, TaskContinuationOptions.ExecuteSynchronously);
            return op;
        }

        internal static Task<byte[]> Fetch(string url)
        {
            if (url.StartsWith("file://"))
            {
                try
                {
                    return Task.FromResult(File.ReadAllBytes("/" + url.Substring("file://".Length).TrimStart('/')));
                }
                catch (Exception e)
                {
                    return Task.FromException<byte[]>(e);
                }
            }
            return s_client.GetByteArrayAsync(url);
        }

        public void Dispose()
        {
        }
    }
}
