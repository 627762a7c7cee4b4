// Stand-in for UnityEngine.WWW: a GET through the UnityWebRequest stand-in, yieldable until it is done.
using UnityEngine.Networking;

namespace UnityEngine
{
    public class WWW : AsyncOperation
    {
        private readonly UnityWebRequest _request;

        public WWW(string url)
        {
            _request = new UnityWebRequest(url, "GET") { downloadHandler = new DownloadHandlerBuffer() };
            _request.SendWebRequest().completed += op => Complete();
        }

        public string text
        {
            get { return _request.downloadHandler.text; }
        }

        public string error
        {
            get { return _request.error; }
        }
    }
}
