// Stand-in for the Unity engine (not Unity itself): web requests, fetched with .NET's own client
// (FTP included), and asset bundles in a plain format: one asset name a line, each a GameObject.
using System.IO;
using System.Linq;
using System.Net;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        string[] assetNames;

        public static AssetBundle LoadFromFile(string path) => new AssetBundle { assetNames = File.ReadAllLines(path) };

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

    public class UnityWebRequest
    {
        readonly string url;
        public DownloadHandler downloadHandler = new DownloadHandler();

        UnityWebRequest(string url) => this.url = url;

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri);

        // Fetches at once; the coroutine that yields this resumes in the next frame.
        public AsyncOperation SendWebRequest()
        {
            using (WebClient client = new WebClient())
                downloadHandler.data = client.DownloadData(url);
            return new AsyncOperation();
        }
    }
}
