/*
 * Holds a trampoline's direction and force, which GetTD and GetForce return unchanged.
 */
using UnityEngine;

public class Trampolin : MonoBehaviour {

	public enum TrampolinDirection{
		Left,
		Right,
		Up,
		Down
	};
	
	public TrampolinDirection direction;
	public float force;
	
	public TrampolinDirection GetTD(){
		return direction;
	}
	
	public float GetForce(){
		return force;
	}
}
