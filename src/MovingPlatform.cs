/*
 * Moves a platform back and forth forever between minRange and maxRange on one axis. It uses a
 * linear HOTween yoyo loop lasting time seconds each way.
 */
using UnityEngine;
using Holoville.HOTween;
public class MovingPlatform : MonoBehaviour {

	public enum MovingType{
		Horizontal,
		Vertical
	};
	
	public MovingType movingType;
	public float minRange;
	public float maxRange;
	public float time;
	public  float force = 350f;
	private Transform _transform;
	
	
	void Awake(){
		_transform = transform;
	}
	
	void Start () {
		switch(movingType){
			case MovingType.Horizontal:
				// The platform snaps to minRange first so the tween starts at that end; the other
				// axis keeps its value, and z is forced to 0.
				_transform.position = new Vector3(minRange, _transform.position.y, 0 );
				HOTween.To(_transform, time, new TweenParms().Prop("position", new Vector3(maxRange, _transform.position.y, 0)).Loops(-1, LoopType.Yoyo).Ease(EaseType.Linear));
			break;
			case MovingType.Vertical:
				_transform.position = new Vector3(_transform.position.x, minRange, 0 );
				HOTween.To(_transform, time, new TweenParms().Prop("position", new Vector3(_transform.position.x, maxRange, 0)).Loops(-1, LoopType.Yoyo).Ease(EaseType.Linear));
			break;
		}
	}
	
}
