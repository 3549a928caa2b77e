using UnityEngine;

public class Resetter : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
		// Clears stored coins each time a scene holding this component starts.
		PlayerPrefs.SetInt("Coins", 0);
		CoinText.instance.UpdateCoinPrefs();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
