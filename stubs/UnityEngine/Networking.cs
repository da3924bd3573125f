// Stand-in for the Unity engine (not Unity itself): web requests, fetched with .NET's own client
// (FTP included), and asset bundles in a plain format: one asset name a line, each a GameObject.
using System;
using System.IO;
using System.Linq;
using System.Net;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        string[] assetNames;

        // As in Unity, a file that holds no bundle (here: an empty one) gives null.
        public static AssetBundle LoadFromFile(string path)
        {
            string[] lines = File.ReadAllLines(path);
            return lines.Length == 0 ? null : new AssetBundle { assetNames = lines };
        }

        public T[] LoadAllAssets<T>() where T : Object =>
            assetNames.Where(line => line.Trim() != "").Select(line => new GameObject(line.Trim())).OfType<T>().ToArray();

        public void Unload(bool unloadAllLoadedObjects) => assetNames = null;
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public byte[] data { get; internal set; }
    }

    public class UnityWebRequest : IDisposable
    {
        public enum Result { InProgress, Success, ConnectionError }

        readonly string url;
        public DownloadHandler downloadHandler = new DownloadHandler();
        public Result result { get; private set; }

        UnityWebRequest(string url) => this.url = url;

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri);

        // Fetches at once; the coroutine that yields this resumes in the next frame. As in Unity, a
        // failure throws nothing: it sets result, and the handler holds no data.
        public AsyncOperation SendWebRequest()
        {
            try
            {
                using (WebClient client = new WebClient())
                    downloadHandler.data = client.DownloadData(url);
                result = Result.Success;
            }
            catch (WebException)
            {
                downloadHandler.data = new byte[0];
                result = Result.ConnectionError;
            }
            return new AsyncOperation();
        }

        public void Dispose() => downloadHandler = null;
    }
}
