using UnityEngine;

public class LifeDisplay : MonoBehaviour {
	
	public TextMesh life;
	public TextMesh currentTime;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		life.text = Global.currentLife.ToString();
		
		float f = Global.currentLifeTimer;
		
        // 125 seconds shows as "02:05".
        string mins = Mathf.Floor(f / 60).ToString("00");
        // Floored, so 59.6 seconds shows as "59".
        string secs = Mathf.Floor(f % 60).ToString("00");
        
		currentTime.text = mins+":"+secs;
	}
}
