// Replacement for the HOTween tween library, which no registry serves: only what the game calls.
// A tween moves a Vector3 property linearly in scaled time, driven by a HOTween behaviour in the scene.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Holoville.HOTween {
	public enum LoopType { Yoyo }

	public enum EaseType { Linear }

	public class TweenParms {
		internal string property;
		internal Vector3 endValue;
		internal int loops = 1;
		public TweenParms Prop(string name, object value){
			property = name;
			endValue = (Vector3)value;
			return this;
		}
		// -1 loops forever.
		public TweenParms Loops(int count, LoopType type){
			loops = count;
			return this;
		}
		public TweenParms Ease(EaseType type) => this;
	}

	public class Tweener {
		internal Object target;
		internal PropertyInfo property;
		internal Vector3 startValue;
		internal TweenParms parms;
		internal float duration, elapsed;

		// Each loop goes one way, the next one back.
		internal bool Step(){
			if(!target) return false;
			elapsed += Time.deltaTime;
			float t = elapsed / duration;
			bool done = parms.loops >= 0 && t >= parms.loops;
			if(done) t = parms.loops;
			float leg = t % 2;
			property.SetValue(target, Vector3.Lerp(startValue, parms.endValue, leg <= 1 ? leg : 2 - leg));
			return !done;
		}
	}

	public class HOTween : MonoBehaviour {
		static List<Tweener> tweens = new List<Tweener>();
		static HOTween driver;

		public static Tweener To(Object target, float duration, TweenParms parms){
			if(!driver) driver = new GameObject("HOTween").AddComponent<HOTween>();
			PropertyInfo property = target.GetType().GetProperty(parms.property);
			Tweener tween = new Tweener{ target = target, property = property, startValue = (Vector3)property.GetValue(target), parms = parms, duration = duration };
			tweens.Add(tween);
			return tween;
		}

		void Update() => tweens.RemoveAll(t => !t.Step());
	}
}
