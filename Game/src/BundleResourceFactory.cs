/*
 * Hands out IBundleResource objects; ConfigDataResource sends every request to the shared loader,
 * fixed to the configdata bundle.
 */
using System;
using UnityEngine;

public class BundleResourceFactory
{
    public static IBundleResource GetConfigData()
    {
        return new ConfigDataResource();
    }
}

public class ConfigDataResource : IBundleResource
{
    const string bundleName = "configdata";

    public void RequestAsset(string assetName, System.Action<UnityEngine.Object> callback)
    {
        BundleLoader.instance.LoadAsset(bundleName, assetName, callback);
    }
}
