/*
 * Clicking an unlocked button sends GoTo, with its level, up through its parents.
 */
using UnityEngine;

public class ButtonLevel : MonoBehaviour {
	
	// Both set by LevelManager.Start.
	public string level;
	public bool locked;
	
	void OnMouseDown(){
		if(locked) return;
		SendMessageUpwards("GoTo", level);
	}
}
