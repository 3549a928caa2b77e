/*
 * Builds the level-select screen. It names every ButtonLevel under each chapter, reads its locked
 * flag from PlayerPrefs, puts a locker on locked ones and publishes the list to Global.gAllLevels.
 * Up and Down slide the current chapter off-screen and tween the neighbour in. ShowButtons and
 * HideButtons swap the current chapter's buttons with the tap prompt and controller. currentID
 * indexes both chapters and chapterButtons, so the two arrays must line up.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;

public class LevelManager : MonoBehaviour {
	
	
	public GameObject locker;
	public GameObject[] chapters;	
	public GameObject[] chapterButtons;	
	public List<ButtonLevel> allLevels;
	public GameObject controller;
	public GameObject tapToPlay;

	public int currentID;
		
	void Start () {
		Time.timeScale = 1f;

		// The first level of chapters one to four is unlocked on every load; any level with no
		// stored key defaults to locked (1).
		PlayerPrefs.SetInt("Level_1_1_locked", 0);
		PlayerPrefs.SetInt("Level_2_1_locked", 0);
		PlayerPrefs.SetInt("Level_3_1_locked", 0);
		PlayerPrefs.SetInt("Level_4_1_locked", 0);

		
		for(int i = 0; i < chapters.Length; i++){
			ButtonLevel[] buttons = chapters[i].GetComponentsInChildren<ButtonLevel>(true);
			for(int j = 0; j < buttons.Length; j++){
				// Names are 1-based: the third button of the second chapter becomes "2_3". It
				// reads key Level_2_3_locked, and GoTo loads scene Level_2_3 for it.
				buttons[j].level = (i+1).ToString()+"_"+(j+1).ToString();
				buttons[j].locked = PlayerPrefs.GetInt("Level_"+buttons[j].level+"_locked", 1) == 1;
							
				if(buttons[j].locked){
					GameObject obj = Instantiate(locker, Vector3.zero, Quaternion.identity) as GameObject;
					obj.transform.parent = buttons[j].transform;
					obj.transform.position = buttons[j].transform.position;
				}
				allLevels.Add(buttons[j]);
			}
		}
		Global.gAllLevels = allLevels;
	}
	
	void GoTo(string level){
		SoundManager.instance.PlayingSound("klik",1f);
		Application.LoadLevel("Level_"+level);
	}

	void Up(){
		// The guard keeps currentID inside chapters. The outgoing chapter tweens down by 7.62
		// while the next is placed 7.62 above and tweens to the origin; Down mirrors this.
		if(currentID + 1 >= chapters.Length){
			return;
		}
		HOTween.To(chapters[currentID].transform, 0.5f, new TweenParms().Prop("localPosition", new Vector3(0, -7.62f ,0)) );
		currentID++;
		chapters[currentID].transform.position = new Vector3(0, 7.62f, 0);
		HOTween.To(chapters[currentID].transform, 0.5f, new TweenParms().Prop("localPosition", new Vector3(0, 0, 0)) );
			
	}
	void Down(){
		if(currentID - 1 < 0){
			return;
		}
		HOTween.To(chapters[currentID].transform, 0.5f, new TweenParms().Prop("localPosition", new Vector3(0, 7.62f ,0)) );
		currentID--;
		chapters[currentID].transform.position = new Vector3(0, -7.62f, 0);
		HOTween.To(chapters[currentID].transform, 0.5f, new TweenParms().Prop("localPosition", new Vector3(0, 0, 0)) );
		
	}

	void ShowButtons(){
		tapToPlay.SetActive(false);
		controller.SetActive(false);
		chapterButtons[currentID].SetActive(true);
		
	}

	void HideButtons(){

		tapToPlay.SetActive(true);
		controller.SetActive(true);
		chapterButtons[currentID].SetActive(false);
	}

	void Update(){
		if(Input.GetKeyDown(KeyCode.Escape)){
			Application.Quit();
		}
	}
}
