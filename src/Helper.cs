/*
 * Keeps an on-screen log: each UpdateText call appends its text as a new line and redraws the
 * whole accumulated string.
 */
using UnityEngine;

public class Helper : MonoBehaviour {
	
	private TextMesh tm;
	private string myText = string.Empty;
	
	public static Helper instance;
	
	void Awake(){
		tm = GetComponent<TextMesh>();
		instance = this;
	}
	
	public void UpdateText(string text){
		myText += "\n"+text;
		tm.text = myText;
	}
	// Update is called once per frame
	void Update () {
	
	}
}
