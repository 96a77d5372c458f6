/*
 * Tracks one asset bundle's load state and a count of its users. Use raises the count and, if the
 * bundle is neither loaded nor loading, starts loadWWW on the static mono host, which downloads
 * the bundle and then holds each dependency until all are ready. TryUnload frees the bundle and
 * its dependency holds once the count is zero or below. mono must be set before the first Use.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using System.IO;

public class BundleUnit
{
    public static MonoBehaviour mono = null;

    public bool ready { get; private set; }
    public string error { get; private set; }
    public AssetBundle bundle
    {
        get
        {
            if (!ready)
            {
                // Also throws after TryUnload, since that clears ready.
                throw new InvalidOperationException("Only use \"bundle\" property when \"ready\" flag is true. " + bundleName);
            }
            return _bundle;
        }
        private set
        {
            _bundle = value;
        }
    }

    private AssetBundle _bundle;
    /// <summary>
    /// Use calls minus Unuse calls; the bundle is kept while this is above zero.
    /// </summary>
    private int userCount;
    private string bundleName;
    private BundleUnit[] dependencies;
    /// <summary>
    /// Set while loadWWW runs, so further Use calls during a download start no second one.
    /// </summary>
    private bool loadingFlag;

    public BundleUnit(string bundleName, BundleUnit[] dependencies = null)
    {
        this.bundleName = bundleName;
        this.userCount = 0;
        this.ready = false;
        if (dependencies != null)
        {
            this.dependencies = dependencies;
        }
        else
        {
            this.dependencies = new BundleUnit[0];
        }
        this.loadingFlag = false;
        this.error = null;
    }

    public void Use()
    {
        userCount++;

        // A failed load clears loadingFlag and leaves error set, so the next Use retries; loadWWW
        // clears error first.
        if (!ready && !loadingFlag)
        {
            mono.StartCoroutine(loadWWW());
        }
    }

    /// <summary>
    /// Only use when you know what you are doing. 
    /// </summary>
    public void Unuse()
    {
        userCount--;
    }

    public void TryUnload()
    {
        // Unload(false) frees the bundle but keeps assets already loaded from it; releasing
        // dependencies lets a later sweep unload them once no one else holds them.
        if (ready && userCount <= 0)
        {
            foreach (var d in dependencies)
            {
                d.Unuse();
            }

            bundle.Unload(false);
            ready = false;
        }
    }

    private IEnumerator loadWWW()
    {
        loadingFlag = true;
        error = null;

        var www = new WWW(getBundlePath(bundleName));
        yield return www;

        if (!string.IsNullOrEmpty(www.error))
        {
            error = www.error;
            www.Dispose();
            loadingFlag = false;
            Debug.Log("loadWWW error: " + error);
            yield break;
        }

        bundle = www.assetBundle;
        www.Dispose();
        // Dependencies are held only after this download succeeds; TryUnload releases these holds.
        foreach (var d in dependencies)
        {
            d.Use();
        }
        foreach (var d in dependencies)
        {
            while (!d.ready)
            {
                if (!string.IsNullOrEmpty(d.error))
                {
                    // A failed dependency fails this bundle too; the next Use retries both.
                    foreach (var u in dependencies)
                    {
                        u.Unuse();
                    }
                    _bundle.Unload(false);
                    error = d.error;
                    loadingFlag = false;
                    yield break;
                }
                yield return 0;
            }
        }

        ready = true;
        loadingFlag = false;
    }

    /// <summary>
    /// A copy under persistentDataPath/hotfix wins over the shipped one; for "configdata",
    /// persistentDataPath/hotfix/configdata is used when that file exists.
    /// </summary>
    string getBundlePath(string bundleName)
    {
        var hotfixPath = Path.Combine(Path.Combine(Application.persistentDataPath, "hotfix"), bundleName);
        var hotfixFile = new FileInfo(hotfixPath);

        if (hotfixFile.Exists)
        {
            return "file://" + hotfixPath;
        }

        var streamingPath = string.Format("{0}/{1}", Application.streamingAssetsPath, bundleName);
        // A plain path (desktop, editor, iOS) needs the file scheme; Android's is a jar:file:// URL.
        return streamingPath.Contains("://") ? streamingPath : "file://" + streamingPath;
    }
}
