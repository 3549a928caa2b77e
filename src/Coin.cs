/*
 * A coin that removes its own GameObject when DestroySelf is called.
 */
using UnityEngine;

public class Coin : MonoBehaviour {
	
	public void DestroySelf(){
		Destroy(gameObject);
	}
}
