using UnityEngine;

public class buystuffScript : MonoBehaviour {

	// Use this for initialization
	public void Start (){
		// Entering this screen clears every boost flag, so only purchases made after it count.
		PlayerPrefs.SetInt("shieldBuy",0);
			PlayerPrefs.SetInt("dynoBuy",0);
			PlayerPrefs.SetInt("yetiBuy",0);
			PlayerPrefs.SetInt("firstPoints",0);
			PlayerPrefs.SetInt("secondPoints",0);
	}
	
	// Update is called once per frame
	public void Update () {
	
	}
		
}
