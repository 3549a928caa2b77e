/*
 * Adds one to the Coins player pref and shows the stored count on the TextMesh. The last CoinText
 * awoken becomes instance.
 */
using UnityEngine;

public class CoinText : MonoBehaviour {
	
	private TextMesh tm;
	
	public static CoinText instance;
	
	void Awake(){
		instance = this;
		tm = GetComponent<TextMesh>();
	}
	
	public void UpdateCoin(){
		PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins", 0) + 1);
		UpdateCoinPrefs();
	}
	
	public void UpdateCoinPrefs(){
		tm.text = PlayerPrefs.GetInt("Coins", 0).ToString();
	}
}
