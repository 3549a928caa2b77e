/*
 * Forwards a collision on this object to its parent as a ChildCollision message.
 */
using UnityEngine;

public class MissileCollider : MonoBehaviour {
	
	void OnCollisionEnter2D(Collision2D col){
		transform.parent.SendMessage("ChildCollision");
	}
	
}
