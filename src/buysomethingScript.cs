/*
 * Shows the saved coin total on coinText when the scene starts, and returns to scene 1 when Escape
 * is pressed.
 */
using UnityEngine;

public class buysomethingScript : MonoBehaviour {

	public tk2dTextMesh coinText;

	public void Start ()
	{
		int coins = PlayerPrefs.GetInt ("coins");
		coinText.text = (coins.ToString());
		coinText.Commit();
		oneTimer();
	}
	
	public void Update ()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
			Application.LoadLevel(1);
	}
	
	
	public void oneTimer ()
	{
	}
		
}
