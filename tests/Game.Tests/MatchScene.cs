using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

// The scene objects a match needs (as the Main scene holds them): the canvas with its cameras, the
// UI prefabs as placeholders, the table and balls from Game/Resources/Match, the
// fight parent, the main camera above the table, and the game's config tables (StreamingAssets).
static class MatchScene
{
	public static string RepoDir()
	{
		string d = AppContext.BaseDirectory;
		while (!File.Exists(Path.Combine(d, "Game.sln"))) d = Path.GetDirectoryName(d);
		return d;
	}

	public static void Build(string dir)
	{
		EngineLoop.Reset();
		Application.dataPath = Path.Combine(RepoDir(), "Game");
		Application.streamingAssetsPath = Path.Combine(Application.dataPath, "StreamingAssets");
		Application.persistentDataPath = dir;
		Directory.CreateDirectory(dir);

		EngineLoop.BeginScene();
		GameObject canvas = new GameObject("Canvas");
		child(canvas, "FunctionPanel");
		child(child(canvas, "FunctionPanel"), "Bg");
		child(canvas, "GeneralPanel");
		child(canvas, "UICamera").AddComponent<Camera>();
		GameObject camera = new GameObject("Main Camera");
		camera.AddComponent<Camera>();
		camera.transform.position = new Vector3(2.25f, 12f, 2.25f);
		camera.transform.rotation = Quaternion.AngleAxis(90f, Vector3.right);
		new GameObject("FightParent");
		new GameObject("GameLaunch").AddComponent<FightTicker>();
		GameObject popper = new GameObject("NotifyPopper");
		EngineLoop.MarkPlaceholder(popper);
		popper.AddComponent<NotifyPopper>();
		GameObject sound = new GameObject("GameSound");
		foreach (GameSoundType t in Enum.GetValues(typeof(GameSoundType)))
			child(sound, t.ToString()).AddComponent<AudioSource>();
		sound.AddComponent<GameSound>();

		GameObject prefabs = new GameObject("Prefabs");
		prefabs.SetActive(false);
		var ui = new List<UnityEngine.Object>();
		foreach (string name in Enum.GetNames(typeof(UIMgr.PanelType)).Where(n => n != "NONE"))
		{
			GameObject p = child(prefabs, name);
			EngineLoop.MarkPlaceholder(p);
			ui.Add(p);
		}
		// The matching panel slides through its head pictures by index.
		child(prefabs, "BattleMatchingPanel").AddComponent<BattleMatchingResource>().headSprites =
			new[] { 0, 1, 2, 3 }.Select(i => Sprite.Create(null, new Rect(0, 0, 1, 1), Vector2.zero)).ToArray();
		// The HUD reads its ball slots by index, which a placeholder cannot make up.
		GameObject hud = child(prefabs, "PvPPanel");
		// The tutorial panel template is copied in, so it stays inactive itself (as a prefab is).
		child(child(hud, "Tutorial"), "toturialPanel").SetActive(false);
		foreach (string player in new[] { "Player1", "Player2" })
			for (int i = 0; i < 7; i++)
				child(child(child(child(hud, "Top"), player), "BallSlots"), "Slot" + (i == 0 ? "" : i.ToString()));
		GameObject refs = new GameObject("References");
		refs.AddComponent<UIPrefabReference>().uiPrefabs = ui.ToArray();
		MatchResourceReference res = refs.AddComponent<MatchResourceReference>();
		res.table = Resources.Load("Match/Table");
		res.balls = new UnityEngine.Object[16];
		for (int i = 0; i < 16; i++) res.balls[i] = Resources.Load("Match/Ball" + i);
		EngineLoop.EndScene();

		// The game's config tables, from the configdata bundle as the boot scene loads them.
		UnityEngine.Object data = null;
		BundleLoader.instance.LoadAsset("configdata", "Assets/Prefabs/RuntimeConfigData.prefab", a => data = a);
		if (!EngineLoop.RunUntil(() => data != null, 30f)) throw new Exception("configdata not loaded");
		UnityEngine.Object.Instantiate(data);

		SingleClass<UIMgr>.GetInstance().InitUIRes();
		SingleClass<CacheMgr>.GetInstance().InitSprite();
	}

	static GameObject child(GameObject parent, string name)
	{
		Transform t = parent.transform.FindChild(name);
		if (t != null) return t.gameObject;
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent.transform);
		return go;
	}
}

// GameLaunch's part in a match: FightMgr ticks every frame.
class FightTicker : MonoBehaviour
{
	void Update()
	{
		SingleClass<FightMgr>.GetInstance().Update();
	}
}
