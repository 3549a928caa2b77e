// Stand-in for the rest of the Unity engine that the game's scripts use: time, keys, scenes, player
// prefs, and components that only keep their values. Nothing is drawn; a sound is one line of output.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public static class Time {
		public static float timeScale = 1, time, realtimeSinceStartup;
		public static float deltaTime => 0.02f * timeScale;
	}

	public enum KeyCode { A, D, W, Escape }

	// The host says which keys are held; Host.Frames keeps those of the frame before.
	public static class Input {
		internal static HashSet<KeyCode> previous = new HashSet<KeyCode>();
		public static bool GetKey(KeyCode key) => Host.keys.Contains(key);
		public static bool GetKeyDown(KeyCode key) => GetKey(key) && !previous.Contains(key);
		public static bool GetKeyUp(KeyCode key) => !GetKey(key) && previous.Contains(key);
		// Only the "Horizontal" axis, from A and D.
		public static float GetAxisRaw(string axis) => (GetKey(KeyCode.D) ? 1 : 0) - (GetKey(KeyCode.A) ? 1 : 0);
	}

	public static class Application {
		public static string loadedLevelName;
		// Done at the end of the frame.
		public static void LoadLevel(string name) => Host.pendingLevel = name;
		public static void Quit(){
			foreach(GameObject o in Host.objects.ToList()) Host.Send(o, "OnApplicationQuit", null, false);
			PlayerPrefs.Save();
			Host.quit = true;
		}
	}

	// Kept in memory; Save writes them, a "key=value" a line, to the file the host named.
	public static class PlayerPrefs {
		static Dictionary<string, string> prefs = new Dictionary<string, string>();
		public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out string v) ? int.Parse(v) : defaultValue;
		public static void SetInt(string key, int value) => prefs[key] = value.ToString();
		public static string GetString(string key, string defaultValue = "") => prefs.TryGetValue(key, out string v) ? v : defaultValue;
		public static void SetString(string key, string value) => prefs[key] = value;
		public static void DeleteAll() => prefs.Clear();
		public static void Save(){
			if(Host.prefsFile != null) File.WriteAllLines(Host.prefsFile, prefs.Select(p => p.Key + "=" + p.Value));
		}
		internal static void Read(string file){
			prefs.Clear();
			if(File.Exists(file)) foreach(string line in File.ReadAllLines(file)) prefs[line.Split('=')[0]] = line.Substring(line.IndexOf('=') + 1);
		}
	}

	public class Animator : Component {
		Dictionary<string, object> values = new Dictionary<string, object>();
		public void SetBool(string name, bool value) => values[name] = value;
		public void SetFloat(string name, float value) => values[name] = value;
		public bool GetBool(string name) => values.TryGetValue(name, out object v) && (bool)v;
		public float GetFloat(string name) => values.TryGetValue(name, out object v) ? (float)v : 0;
	}

	public class TextMesh : Component {
		public string text;
	}

	public class Light : Component {
	}

	public class AudioClip : Object {
	}

	// The sound device's stand-in.
	public class AudioSource : Component {
		public void PlayOneShot(AudioClip clip, float volume) => Console.WriteLine("sound " + clip.name + " " + volume);
	}

	public static class Debug {
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogError(object message) => Console.WriteLine("error: " + message);
		public static void DrawRay(Vector3 start, Vector3 dir){ }
	}
}
