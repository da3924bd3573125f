/*
 * Fetches asset bundles from a remote server, keeps them in a local folder and spawns their
 * prefabs into the scene. Awake registers the instance in Scripts.bundleController so other
 * components can start DownloadAndLoadBundle as a coroutine. Start must run before any call,
 * because it fills in the server and local base paths. A bundle that is already on disk is never
 * downloaded again. When a download fails, the coroutine ends without writing a file or spawning
 * any object.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Networking;

public class BundleController : MonoBehaviour
{
    string serverPath, localPath;

    private void Awake()
    {
        Scripts.bundleController = this;
    }

    private void Start()
    {
        // The BUNDLE_SERVER_PATH environment variable overrides the built-in server base path when
        // it is set.
        serverPath = System.Environment.GetEnvironmentVariable("BUNDLE_SERVER_PATH") ?? "ftp://tuning-files.example/HDD1/Tuning";
        // PC builds read bundles from a folder relative to the project. Every other device type
        // writes under Application.persistentDataPath, which the app can write to.
        if (Static.deviceType == TypeOfDevice.PC)
        {
            localPath = "Assets/Unity/Bundle";
        }
        else
        {
            localPath = Application.persistentDataPath + "/Unity/Bundle";
        }
    }

    public IEnumerator DownloadAndLoadBundle(string bundlePath, string bundleName, Vector3 pos, Vector3 rot, Transform parent)
    {
        // The local file acts as a cache. Only a missing file triggers the directory creation and
        // the download.
        if (!File.Exists(localPath + "/" + bundlePath + "/" + bundleName))
        {
            if (!Directory.Exists(localPath + "/" + bundlePath))
            {
                Directory.CreateDirectory(localPath + "/" + bundlePath);
            }
            using UnityWebRequest request = UnityWebRequest.Get(serverPath + "/" + bundlePath + "/" + bundleName);
            yield return request.SendWebRequest();
            // A failed request leaves no partial file behind, so a later call will try the
            // download again.
            if (request.result != UnityWebRequest.Result.Success)
                yield break;
            File.WriteAllBytes(localPath + "/" + bundlePath + "/" + bundleName, request.downloadHandler.data);
        }
        // Every GameObject asset in the bundle is instantiated. Each copy gets the bundle name as
        // its object name and the given world position and rotation. It is parented last, and
        // SetParent keeps world coordinates by default, so the placement survives the reparenting.
        AssetBundle bundle = AssetBundle.LoadFromFile(localPath + "/" + bundlePath + "/" + bundleName);
        GameObject[] objs = bundle.LoadAllAssets<GameObject>();
        foreach (var obj in objs)
        {
            var tmp = Instantiate(obj).GetComponent<Transform>();
            tmp.gameObject.name = bundleName;
            tmp.position = pos;
            tmp.eulerAngles = rot;
            tmp.SetParent(parent);
        }
        // Unload(false) frees the bundle itself but leaves the loaded assets and the spawned
        // instances alive.
        bundle.Unload(false);
    }
}
