/*
 * Loads named assets out of asset bundles on request, once the manifest listing bundle
 * dependencies has been read from the root bundle. The first access to instance builds a
 * persistent GameObject carrying this component; Awake then makes it the coroutine host for every
 * BundleUnit and starts a sweep that unloads idle units every few seconds. Each request waits for
 * the manifest, fetches or creates the shared unit for its bundle, holds it while it loads, reads
 * the asset, releases the hold and hands the result to the callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class BundleLoader : MonoBehaviour
{
    /// <summary>
    /// Seconds between passes of unloadUnusedBundleUnit.
    /// </summary>
    private const float bundleUnloadTimeStep = 5.0f;

    private static BundleLoader _instance;
    /// <summary>
    /// AddComponent runs Awake at once, so allBundles and BundleUnit.mono are set before the getter
    /// returns; DontDestroyOnLoad keeps the loader across scene loads.
    /// </summary>
    public static BundleLoader instance
    {
        get
        {
            if (_instance == null)
            {
                var go = new GameObject("BundleLoader");
                DontDestroyOnLoad(go);
                _instance = go.AddComponent<BundleLoader>();
            }
            return _instance;
        }
    }

    private AssetBundleManifest manifest;
    /// <summary>
    /// One unit per bundle name, shared by every request and dependency chain.
    /// </summary>
    private Dictionary<string, BundleUnit> allBundles;

    /// <summary>
    /// Public so it can be set in the inspector before Start reads it.
    /// </summary>
    public string bundleRootName = "AssetBundle";

    void Awake()
    {
        allBundles = new Dictionary<string, BundleUnit>();
        BundleUnit.mono = this;
        StartCoroutine(unloadUnusedBundleUnit());
    }

    // Use this for initialization
    void Start()
    {
        StartCoroutine(fetchManifest());
    }

    /// <summary>
    /// cb gets null if the bundle fails to load; a missing assetName yields whatever
    /// AssetBundle.LoadAsset returns for it.
    /// </summary>
    public void LoadAsset(string bundleName, string assetName, System.Action<UnityEngine.Object> cb)
    {
        StartCoroutine(loadAsset(bundleName, assetName, cb));
    }

    IEnumerator loadAsset(string bundleName, string assetName, System.Action<UnityEngine.Object> cb)
    {
        // getBundleUnit needs the manifest to look up dependencies, so polls once per frame until
        // fetchManifest sets it.
        while (manifest == null)
        { yield return 0; }

        var unit = getBundleUnit(bundleName);
        // The hold stops the sweep from unloading the unit while waiting; on first use it also
        // starts the download.
        unit.Use();
        while (!unit.ready)
        {
            if (!string.IsNullOrEmpty(unit.error))
            {
                // Drop the hold taken above before giving up, so the count is back where it was.
                unit.Unuse();
                if (cb != null)
                {
                    cb(null);
                }
                yield break;
            }
            yield return 0;
        }

        Debug.Log("Being load asset " + assetName);
        foreach (var str in unit.bundle.GetAllAssetNames())
        {
            Debug.Log(str);
        }

        var asset = unit.bundle.LoadAsset(assetName);
        // Releasing after LoadAsset is enough: TryUnload uses Unload(false), which leaves the
        // returned asset intact.
        unit.Unuse();
        if (cb != null)
        {
            cb(asset);
        }
    }

    IEnumerator fetchManifest()
    {
        // No manifest exists yet, so the root bundle is loaded without dependencies.
        var manifestBundle = getBundleUnit(bundleRootName, false);
        manifestBundle.Use();
        while (!manifestBundle.ready)
        {
            if (!string.IsNullOrEmpty(manifestBundle.error))
            {
                createManifestFailed();
                yield break;
            }
            yield return 0;
        }

        manifest = (AssetBundleManifest)manifestBundle.bundle.LoadAsset("assetbundlemanifest");
        manifestBundle.Unuse();
        // Only the root unit can be stored here, because loadAsset waits for the manifest before
        // creating units. It leaves the unload timer's list, so it is unloaded now; the manifest
        // asset stays.
        manifestBundle.TryUnload();
        allBundles.Clear();

        Debug.Log("Start log bundle names in manifest.");
        foreach (var bundle in manifest.GetAllAssetBundles())
        {
            Debug.Log(bundle);
        }
        Debug.Log("Log end.");
    }

    // a little trivia: don't foreach this dictionary, because may be new items are added.
    BundleUnit getBundleUnit(string bundleName, bool collectDependencies = true)
    {
        // Dependencies come from the manifest and each gets its own shared unit, created first;
        // for "ui" depending on "atlas", the atlas unit exists before the ui unit is built with
        // it.
        if (!allBundles.ContainsKey(bundleName))
        {
            BundleUnit newUnit = null;
            if (collectDependencies)
            {
                var deps = new List<BundleUnit>();
                var depStrs = manifest.GetAllDependencies(bundleName);
                foreach (var str in depStrs)
                {
                    deps.Add(getBundleUnit(str));
                }
                newUnit = new BundleUnit(bundleName, deps.ToArray());
            }
            else
            {
                newUnit = new BundleUnit(bundleName, null);
            }
            allBundles[bundleName] = newUnit;
        }

        return allBundles[bundleName];
    }

    IEnumerator unloadUnusedBundleUnit()
    {
        while (true)
        {
            yield return new WaitForSeconds(bundleUnloadTimeStep);
            // Only units that are ready and have no users unload; the rest wait for a later pass.
            foreach (var p in allBundles)
            {
                p.Value.TryUnload();
            }
        }
    }

    private void createManifestFailed()
    {
        // BundleUnit downloads also run on this component, so they stop too; disabling alone would
        // not stop coroutines.
        StopAllCoroutines();
        enabled = false;
        Debug.LogWarning("Fatal error: Initialize manifest failed. Disable loader.");
    }
}
