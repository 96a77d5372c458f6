/*
 * Registers with the launch finisher as a task and waits for the hotfix updater to finish. It then
 * loads the runtime config prefab from a bundle and instantiates it. Done reports true only after
 * both steps.
 */
using System.Collections;
using UnityEngine;

public class RuntimeGameConfigInitializer : MonoBehaviour, ILaunchTask
{
    public LaunchFinisher launchFinisher;
	public HotfixResourceUpdater hotfixUpdater;
	
	private bool initializeDone;
	
    private void Start()
    {
		initializeDone = false;
        launchFinisher.RegisterTask(this);

        StartCoroutine(initializeResource());
    }

    private IEnumerator initializeResource()
    {
        // Polls once a second, reusing one WaitForSeconds instance.
        WaitForSeconds wait = new WaitForSeconds(1f);
        while (!hotfixUpdater.Done())
        {
            yield return wait;
        }
        BundleResourceFactory.GetConfigData().RequestAsset("Assets/Prefabs/RuntimeConfigData.prefab", gotAssetCallback);
    }

	void gotAssetCallback (Object asset)
	{
		Instantiate(asset);
		initializeDone = true;
	}
	
	public bool Done ()
	{
		return hotfixUpdater.Done() && initializeDone;
	}
}
