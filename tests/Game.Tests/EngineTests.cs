using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// A test with its own game folders (dataPath, StreamingAssets, persistent data) on a reset engine.
public abstract class EngineFolders : IDisposable
{
	protected readonly string dir = Path.Combine(Path.GetTempPath(), "engine-tests-" + Guid.NewGuid().ToString("N"));

	protected EngineFolders()
	{
		EngineLoop.Reset();
		Directory.CreateDirectory(Path.Combine(dir, "StreamingAssets"));
		Application.dataPath = dir;
		Application.streamingAssetsPath = Path.Combine(dir, "StreamingAssets");
		Application.persistentDataPath = Path.Combine(dir, "persistent");
	}

	public void Dispose()
	{
		EngineLoop.Reset();
		Directory.Delete(dir, true);
	}
}

// The game's own engine-driven classes, run by the stand-in's frame loop as Unity runs them.
public class EngineTests : EngineFolders
{
	void Bundle(string name, string json)
	{
		File.WriteAllText(Path.Combine(Application.streamingAssetsPath, name), json);
	}

	[Fact]
	public void BundleLoaderLoadsAnAssetThroughTheManifestAndItsDependency()
	{
		Bundle("AssetBundle", @"{ ""AssetBundleManifest"": { ""type"": ""AssetBundleManifest"",
			""bundles"": { ""configdata"": [""common""], ""common"": [] } } }");
		Bundle("common", @"{ ""Assets/Common/Blank.asset"": { ""type"": ""Sprite"", ""name"": ""Blank"" } }");
		Bundle("configdata", @"{ ""Assets/Prefabs/RuntimeConfigData.prefab"": { ""type"": ""GameObject"",
			""children"": [ { ""name"": ""Label"", ""components"": [ { ""type"": ""Text"", ""fields"": { ""text"": ""ready"" } } ] } ] } }");

		UnityEngine.Object loaded = null;
		// A request made before the manifest arrives waits for it; the dependency is loaded before the asset.
		BundleLoader.instance.LoadAsset("configdata", "Assets/Prefabs/RuntimeConfigData.prefab", a => loaded = a);
		Assert.True(EngineLoop.RunUntil(() => loaded != null, 30f));

		GameObject copy = (GameObject)UnityEngine.Object.Instantiate(loaded);
		Assert.Equal("ready", copy.transform.FindChild("Label").GetComponent<UnityEngine.UI.Text>().text);

		// A missing bundle ends in an error, answered with no asset, and the loader survives a scene change (DontDestroyOnLoad).
		bool called = false;
		BundleLoader.instance.LoadAsset("nosuchbundle", "x", a => called = a == null);
		UnityEngine.SceneManagement.SceneManager.LoadScene("Main");
		string scene = null;
		EngineLoop.SceneLoader = s => scene = s;
		EngineLoop.Frame();
		EngineLoop.Frame();
		Assert.Equal("Main", scene);
		Assert.True(copy == null);
		Assert.False(BundleLoader.instance == null);
		Assert.True(called);
		Assert.Empty(EngineLoop.exceptions);
	}

	[Fact]
	public void BundleLoaderWithoutItsManifestDisablesItselfAndABundleMissingADependencyAnswersNoAssetUntilItIsThere()
	{
		BundleLoader loader = BundleLoader.instance;
		Assert.True(EngineLoop.RunUntil(() => !loader.enabled, 5f));
		UnityEngine.Object.Destroy(loader.gameObject);
		EngineLoop.Frame();

		Bundle("AssetBundle", @"{ ""AssetBundleManifest"": { ""type"": ""AssetBundleManifest"", ""bundles"": { ""configdata"": [""common""], ""common"": [] } } }");
		Bundle("configdata", @"{ ""Assets/Prefabs/RuntimeConfigData.prefab"": { ""type"": ""GameObject"" } }");
		bool answered = false;
		BundleLoader.instance.LoadAsset("configdata", "Assets/Prefabs/RuntimeConfigData.prefab", a => answered = a == null);
		Assert.True(EngineLoop.RunUntil(() => answered, 30f));

		// The next request loads both once the dependency is there.
		Bundle("common", @"{ ""Assets/Common/Blank.asset"": { ""type"": ""Sprite"", ""name"": ""Blank"" } }");
		UnityEngine.Object loaded = null;
		BundleLoader.instance.LoadAsset("configdata", "Assets/Prefabs/RuntimeConfigData.prefab", a => loaded = a);
		Assert.True(EngineLoop.RunUntil(() => loaded != null, 30f));
		Assert.Empty(EngineLoop.exceptions);
	}

	[Fact]
	public void LoadingDotsStepOnScaledTimeFromStart()
	{
		// RequireComponent brings the Text; Start (before the first Update) starts the coroutine.
		GameObject go = new GameObject("Loading");
		go.AddComponent<INGDot>();
		UnityEngine.UI.Text text = go.GetComponent<UnityEngine.UI.Text>();
		string seen = "";
		EngineLoop.Frame();
		for (int i = 0; i < 5; i++)
		{
			EngineLoop.Skip(0.75f);
			EngineLoop.Frame();
			seen += "[" + text.text + "]";
		}
		Assert.Equal("[.][..][...][][.]", seen);

		// Deactivating the object stops its coroutine, as in Unity.
		go.SetActive(false);
		go.SetActive(true);
		EngineLoop.Skip(0.75f);
		EngineLoop.Frame();
		Assert.Equal(".", text.text);
	}

	class Task : ILaunchTask
	{
		public bool done;
		public bool Done() { return done; }
	}

	[Fact]
	public void LaunchFinisherFillsItsBarAndHandsMainToTheSceneLoader()
	{
		// The boot scene's finisher stands for an unwritten prefab: its Image and Text are placeholders.
		string loaded = null;
		EngineLoop.SceneLoader = s => loaded = s;
		EngineLoop.BeginScene();
		GameObject boot = new GameObject("LaunchFinisher");
		EngineLoop.MarkPlaceholder(boot);
		LaunchFinisher finisher = boot.AddComponent<LaunchFinisher>();
		EngineLoop.EndScene();
		Task task = new Task();
		finisher.RegisterTask(task);

		for (int i = 0; i < 10; i++) EngineLoop.Frame();
		Assert.Equal("0%", finisher.percentText.text);
		Assert.Null(loaded);

		task.done = true;
		Assert.True(EngineLoop.RunUntil(() => loaded != null, 30f));
		Assert.Equal("Main", loaded);
		Assert.Equal("100%", finisher.percentText.text);
		Assert.True(boot == null);
	}
}
