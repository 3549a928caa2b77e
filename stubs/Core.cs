// Stand-in for the Unity engine's scene objects and behaviours: only the members that the game's
// scripts, the HOTween replacement and the example use. Host runs them.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;
		internal virtual bool Gone => destroyed;
		// Unity's own rule: a destroyed object counts as false.
		public static implicit operator bool(Object o) => o is not null && !o.Gone;

		/// <summary>
		/// Only a GameObject can be copied here: a component passed in throws on the cast, unlike
		/// Unity, which copies the component's GameObject and returns the copy's component.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation){
			GameObject copy = ((GameObject)original).Clone(null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}
		/// <summary>
		/// When the delay is up, Host removes only GameObjects, so a component given here stays,
		/// unlike in Unity, which removes it.
		/// </summary>
		public static void Destroy(Object obj, float delay = 0) => Host.destroys.Add((obj, Time.time + delay));
	}

	public class GameObject : Object {
		public Transform transform;
		public string tag = "Untagged";
		public int layer;
		internal bool activeSelf = true;
		internal List<Component> components = new List<Component>();

		public GameObject(string name){
			this.name = name;
			transform = AddComponent<Transform>();
			Host.objects.Add(this);
		}
		internal bool Live => !destroyed && activeSelf && (transform.parent is null || transform.parent.gameObject.Live);

		public T AddComponent<T>() where T : Component, new(){
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false){
			if(!includeInactive && !activeSelf) return new T[0];
			return components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>(includeInactive))).ToArray();
		}
		/// <summary>
		/// This only sets the flag and calls no OnEnable or OnDisable, unlike Unity.
		/// </summary>
		public void SetActive(bool value) => activeSelf = value;
		public void SendMessage(string method, object value = null) => Host.Send(this, method, value, true);
		public static GameObject Find(string name) => Host.objects.FirstOrDefault(o => o.Live && o.name == name);
		public static GameObject FindGameObjectWithTag(string tag) => Host.objects.FirstOrDefault(o => o.Live && o.tag == tag);

		internal GameObject Clone(Transform parent){
			GameObject copy = new GameObject(parent is null ? name + "(Clone)" : name){ tag = tag, layer = layer, activeSelf = activeSelf };
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localScale = transform.localScale;
			copy.transform.rotation = transform.rotation;
			copy.components.AddRange(components.Where(c => c is not Transform).Select(c => c.Copy(copy)));
			foreach(Transform child in transform.children) child.gameObject.Clone(copy.transform);
			return copy;
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		internal override bool Gone => gameObject.destroyed;
		public Transform transform => gameObject.transform;
		// The Unity 4 shortcut property.
		public Rigidbody2D rigidbody2D => GetComponent<Rigidbody2D>();
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
		public void SendMessage(string method, object value = null) => Host.Send(gameObject, method, value, true);
		public void SendMessageUpwards(string method, object value = null){
			bool found = false;
			for(Transform t = transform; t is not null; t = t.parent) found |= Host.Send(t.gameObject, method, value, false);
			if(!found) Debug.LogError("SendMessage " + method + " has no receiver!");
		}
		internal Component Copy(GameObject to){
			// Fields are copied as they are, so references to objects in the original still point
			// there, unlike Unity, which retargets references within the copied hierarchy.
			Component c = (Component)MemberwiseClone();
			c.gameObject = to;
			if(c is MonoBehaviour b) b.awoken = b.started = false;
			return c;
		}
	}

	public class MonoBehaviour : Component {
		internal bool awoken, started;
		public static void print(object message) => Debug.Log(message);
		public void Invoke(string method, float time) => InvokeRepeating(method, time, 0);
		public void InvokeRepeating(string method, float time, float repeatRate) => Host.invokes.Add(new Host.Invocation{ target = this, method = method, due = Time.time + time, rate = repeatRate });
		public void CancelInvoke() => Host.invokes.RemoveAll(i => i.target == this);
		public void CancelInvoke(string method) => Host.invokes.RemoveAll(i => i.target == this && i.method == method);
	}

	// A translation-only hierarchy: the world position is the parent's plus localPosition.
	public class Transform : Component {
		public Vector3 localPosition { get; set; }
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion rotation;
		internal List<Transform> children = new List<Transform>();
		Transform _parent;

		public Vector3 position {
			get => _parent is null ? localPosition : _parent.position + localPosition;
			set => localPosition = _parent is null ? value : value - _parent.position;
		}
		public Transform parent {
			get => _parent;
			set {
				Vector3 world = position;
				_parent?.children.Remove(this);
				_parent = value;
				value?.children.Add(this);
				position = world;
			}
		}
	}
}
