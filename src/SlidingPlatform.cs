/*
 * Holds a sliding platform's direction and force, which GetSD and GetForce return unchanged.
 */
using UnityEngine;

public class SlidingPlatform : MonoBehaviour {

	public enum SlidingDirection{
		Left,
		Right,
		Up,
		Down
	};
	
	public SlidingDirection direction;
	public float force;
	
	public SlidingDirection GetSD(){
		return direction;
	}
	
	public float GetForce(){
		return force;
	}
}
