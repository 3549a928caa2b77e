// Stand-in for the Unity engine's player loop. Host is the host's hook, not a Unity name: it loads
// scenes through the host's builder, runs frames of 0.02 s and delivers messages by name.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Host {
		public static Action<string> build;
		public static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static bool quit;
		public static List<GameObject> objects = new List<GameObject>();
		internal static string prefsFile, pendingLevel;
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static List<(Object obj, float due)> destroys = new List<(Object, float)>();

		internal class Invocation {
			public MonoBehaviour target;
			public string method;
			public float due, rate;
		}

		// Reads the player prefs from that file now and writes them there on PlayerPrefs.Save.
		public static void UsePrefs(string file){
			prefsFile = file;
			PlayerPrefs.Read(file);
		}

		public static void Load(string level){
			foreach(GameObject o in objects) o.destroyed = true;
			objects.Clear();
			invokes.Clear();
			destroys.Clear();
			Physics2D.contacts.Clear();
			Application.loadedLevelName = level;
			build(level);
		}

		public static void Frames(int count){
			for(int n = 0; n < count && !quit; n++){
				Time.time += Time.deltaTime;
				Time.realtimeSinceStartup += 0.02f;
				List<MonoBehaviour> fresh = Behaviours().Where(b => !b.started).ToList();
				foreach(MonoBehaviour b in fresh.Where(b => !b.awoken)){ b.awoken = true; Call(b, "Awake", null); }
				foreach(MonoBehaviour b in fresh){ b.started = true; Call(b, "Start", null); }
				foreach(MonoBehaviour b in Behaviours().Where(b => b.started)) Call(b, "FixedUpdate", null);
				Physics2D.Step();
				foreach(MonoBehaviour b in Behaviours().Where(b => b.started)) Call(b, "Update", null);
				foreach(Invocation i in invokes.Where(i => i.due <= Time.time + 0.001f).ToList()){
					if(i.rate > 0) i.due += i.rate; else invokes.Remove(i);
					if(i.target) Call(i.target, i.method, null);
				}
				foreach(var d in destroys.Where(d => d.due <= Time.time + 0.001f).ToList()){
					destroys.Remove(d);
					if(d.obj is GameObject g){
						g.transform.parent?.children.Remove(g.transform);
						Remove(g);
					}
				}
				Input.previous = new HashSet<KeyCode>(keys);
				if(pendingLevel != null){
					string level = pendingLevel;
					pendingLevel = null;
					Load(level);
				}
			}
		}

		static void Remove(GameObject g){
			g.destroyed = true;
			objects.Remove(g);
			foreach(Transform child in g.transform.children) Remove(child.gameObject);
		}

		static List<MonoBehaviour> Behaviours() => objects.Where(o => o.Live).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

		internal static bool Send(GameObject target, string method, object value, bool requireReceiver){
			bool found = false;
			foreach(MonoBehaviour b in target.components.OfType<MonoBehaviour>().ToList()) found |= Call(b, method, value);
			if(!found && requireReceiver) Debug.LogError("SendMessage " + method + " has no receiver!");
			return found;
		}

		// Calls the method of that name whatever its access; a string value typed by the host is
		// converted to the parameter's type. An exception is logged and the frame goes on, as in Unity.
		static bool Call(MonoBehaviour b, string method, object value){
			MethodInfo m = b.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault(x => x.Name == method);
			if(m == null) return false;
			ParameterInfo[] p = m.GetParameters();
			if(p.Length > 0 && value is string s && p[0].ParameterType != typeof(string)) value = Convert.ChangeType(s, p[0].ParameterType, CultureInfo.InvariantCulture);
			try {
				m.Invoke(b, p.Length == 0 ? null : new[]{ value });
			} catch(TargetInvocationException e){
				Debug.LogError(e.InnerException);
			}
			return true;
		}
	}
}
