using System.Linq;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as the example does, with the example's scene builder and a map of the test's own.
static class Game {
	public static readonly string[] Flat = { "#              #", "#P             #", "################" };

	public static void Start(string scene, params string[] rows){
		PlayerPrefs.DeleteAll();
		Global.initialized = false;
		Time.timeScale = 1;
		Host.keys.Clear();
		Host.quit = false;
		Host.build = s => Scenes.Build(s, rows.Length > 0 ? rows : Scenes.map);
		Host.Load(scene);
		Host.Frames(1);
	}

	// The player ignores input for its first second.
	public static void Alive(params string[] rows){
		Start("Level_1_1", rows);
		Host.Frames(50);
	}

	public static void Hold(int frames, params KeyCode[] keys){
		Host.keys = keys.ToHashSet();
		Host.Frames(frames);
	}

	public static void Send(string target, string message, object value = null){
		GameObject.Find(target).SendMessage(message, value);
		Host.Frames(1);
	}

	public static PlayerController Player => PlayerController.instance;
	public static Rigidbody2D Body => Player.rigidbody2D;
	public static Vector3 At => Player.transform.position;
	public static int Count(string name) => Host.objects.Count(o => o.name == name);
}
