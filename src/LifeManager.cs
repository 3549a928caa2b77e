/*
 * Regenerates lives over real time, including time spent while the app was closed or paused. Each
 * frame it counts Global.currentLifeTimer down and grants a life when it reaches zero. On quit or
 * pause, Save stores the clock time and the remaining seconds, and Initialize turns the gap into
 * lives. Global.initialized pairs them so each save is matched by one restore.
 */
using UnityEngine;
using System;

public class LifeManager : MonoBehaviour {	
	
	private DateTime currentDate;
	private float  myDeltaTime;
	private float _lastframetime = 0.0f;


	void Start(){
		_lastframetime = Time.realtimeSinceStartup;
		Initialize();
		
	}
	
	void Update(){
		TimeCounter();
	}

	
	void TimeCounter(){
		// realtimeSinceStartup ignores Time.timeScale, so slow motion does not slow recovery.
		myDeltaTime =(Time.realtimeSinceStartup - _lastframetime);
    	_lastframetime = Time.realtimeSinceStartup;
    	
		if(Global.currentLife < Global.maxLife){
			Global.currentLifeTimer -= (myDeltaTime);
			if(Global.currentLifeTimer <= 0){
				Global.currentLife ++;
				PlayerPrefs.SetInt("Life", Global.currentLife);
				print("saved life: "+Global.currentLife);
				Global.currentLifeTimer = Global.timeToRecoverLife;
			}
		}
		else{
			Global.currentLifeTimer = 0;
		}
	}
	
	void OnApplicationQuit(){
		Save();
	}
	
	void OnApplicationPause(bool pauseStatus){
		if(pauseStatus)
			Save();
		else
			Initialize();
	}
	
	void Initialize(){
		if(!Global.initialized){
			// the computer clock datetime
			currentDate = System.DateTime.Now;
			Global.currentLife = PlayerPrefs.GetInt("Life", 3);
			
			// the datetime that user left.
			DateTime oldDate = DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString("LastTime", System.DateTime.Now.ToBinary().ToString())));
			
			
			TimeSpan difference = currentDate.Subtract(oldDate);
			// Example with timeToRecoverLife 300: 120 seconds remaining and 500 seconds away gives
			// 500+300-120 = 680. That adds 2 lives and sets the timer to 300-80 = 220.
			int seconds = (int) difference.TotalSeconds + Global.timeToRecoverLife - PlayerPrefs.GetInt("LastSeconds",0);
			
			if(PlayerPrefs.GetInt("LastSeconds",0) == 0){
				seconds = (int) difference.TotalSeconds;
			}
			
			Global.currentLife += seconds/Global.timeToRecoverLife;

			if(Global.currentLife >= Global.maxLife){
				Global.currentLife = Global.maxLife;
			}
			Global.currentLifeTimer = Global.timeToRecoverLife - (seconds%Global.timeToRecoverLife);
			PlayerPrefs.SetInt("Life", Global.currentLife);
			Global.initialized = true;
		}
	}
	
	void Save(){
		if(Global.initialized){
			PlayerPrefs.SetString("LastTime", DateTime.Now.ToBinary().ToString());
			PlayerPrefs.SetInt("LastSeconds", (int)Global.currentLifeTimer);	
			Global.initialized = false;
		}
	}
	



}
