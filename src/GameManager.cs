using UnityEngine;

public class GameManager : MonoBehaviour {
	
	public bool paused;
	private string nextLevel;
	
	public static GameManager instance;
	
	void Awake(){
		instance = this;
	}
	
	public void Pause(){
		paused = !paused;
	}
	
	public void GameOver(){
		Invoke("Restart", 1f);
	}
	
	void Restart(){
		Application.LoadLevel(Application.loadedLevelName);
	}
	
	/// <summary>
	/// Unlocks the level after this one and goes there; after the last level the player just stays
	/// frozen.
	/// </summary>
	public void Win(){
		PlayerController.instance.Freeze();
		string level = Application.loadedLevelName.Substring("Level_".Length);
		for(int i = 0; i < Global.gAllLevels.Count - 1; i++){
			if(Global.gAllLevels[i].level == level){
				nextLevel = Global.gAllLevels[i+1].level;
				PlayerPrefs.SetInt("Level_"+nextLevel+"_locked", 0);
				Invoke("LoadNext", 1f);
			}
		}
	}
	
	void LoadNext(){
		Application.LoadLevel("Level_"+nextLevel);
	}
}
