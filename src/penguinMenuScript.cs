using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class penguinMenuScript : MonoBehaviour
{
	public tk2dTextMesh coinText;
	public Transform loadHolder;
	public Transform loadText;
	/// <summary>
	/// Direction of the penguin's pacing, which Update flips at x = 8 and x = 4.
	/// </summary>
	public bool goingRight = true;
	public Transform penguin;
	public float speed;
	public Transform title;
	public Transform b1;
	public Transform b2;
	public Transform cs;
	public Transform moreGamesbtn;
	public AudioClip bam;
	
	/// <summary>
	/// Hides the loading text by moving it to y = -100, puts the load holder at y = 0, shows the
	/// stored "coins" count (0 if none has been saved) and starts the reveal sequence.
	/// </summary>
	public virtual void  Start()
	{
		int score;
		Vector3 temp = loadText.position;
		temp.y = -100;
		loadText.position = temp;
		Vector3 loadTemp = loadHolder.position;
		loadTemp.y = 0;
		loadHolder.position = loadTemp;
		score = PlayerPrefs.GetInt("coins");
		coinText.text = score.ToString();
		coinText.Commit();
		StartCoroutine(oneTimer());
	}
	
	public virtual void  Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit();
		}
		// The penguin paces between x = 4 and x = 8. It moves right at speed units per second
		// until it passes 8, then left until it passes 4.
		if (penguin.position.x < 8 && goingRight)
		{
			Vector3 temp = penguin.position;
			temp.x = penguin.position.x + (speed * Time.deltaTime);
			penguin.position = temp;
		}
		if (penguin.position.x > 8)
		{
			goingRight = false;
		}
		if (penguin.position.x > 4 && goingRight == false)
		{
			Vector3 temp2 = penguin.position;
			temp2.x = penguin.position.x + (-speed * Time.deltaTime);
			penguin.position = temp2;
		}
		if (penguin.position.x < 4)
		{
			goingRight = true;
		}
	}
	
	/// <summary>
	/// Half a second after start the title drops to y = 3 with a sound. One second later all four
	/// buttons jump to fixed heights and the sound plays again.
	/// </summary>
	public virtual IEnumerator  oneTimer()
	{
		yield return new WaitForSeconds(0.5f);
		Vector3 temp = title.position;
		temp.y = 3;
		title.position = temp;
		audio.PlayOneShot(bam);
		yield return new WaitForSeconds(1);
		Vector3 temp3 = b1.position;
		temp3.y = 0.75f;
		b1.position = temp3;
		Vector3 temp4 = cs.position;
		temp4.y = -2.75f;
		cs.position = temp4;
		Vector3 temp5 = b2.position;
		temp5.y = -4.5f;
		b2.position = temp5;
		Vector3 temp6 = moreGamesbtn.position;
		temp6.y = -1;
		moreGamesbtn.position = temp6;
		audio.PlayOneShot(bam);
	}
}
