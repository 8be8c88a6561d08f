using System.IO;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The engine state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Loads the start's scenes for a test, each with its own device storage.</summary>
static class Scene
{
	public static GameScene Play(GameManager.GameMode mode)
	{
		FreshPrefs();
		GameScene scene = GameScene.Load(mode);
		// The menu's play button.
		EventManager.RaiseGameStart();
		return scene;
	}

	public static GameScene Online()
	{
		FreshPrefs();
		return GameScene.LoadOnline();
	}

	public static void FreshPrefs()
	{
		PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), "flick-test-" + System.Guid.NewGuid() + ".json");
	}

	/// <summary>Types the lines into the start's input.</summary>
	public static void Type(params string[] lines)
	{
		foreach (string line in lines)
			Assert.True(Program.Do(line), line);
	}

	/// <summary>Every scene object of that name.</summary>
	public static List<GameObject> All(string name)
	{
		List<GameObject> found = new List<GameObject>();
		foreach (Transform t in EngineHost.SceneComponents<Transform>())
			if (t.name == name) found.Add(t.gameObject);
		return found;
	}
}
