using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class penguinMenuScript : MonoBehaviour
{
	public tk2dTextMesh coinText;
	public Transform loadHolder;
	public Transform loadText;
	public bool goingRight = true;
	public Transform penguin;
	public float speed;
	public Transform title;
	public Transform b1;
	public Transform b2;
	public Transform cs;
	public Transform moreGamesbtn;
	public AudioClip bam;
	
	public virtual void  Start()
	{
		int score;
		int loadpos = -100;
		Vector3 temp = loadText.position;
		temp.y = loadpos;
		loadText.position = temp;
		int loadposInt = 0;
		Vector3 loadTemp = loadHolder.position;
		loadTemp.y = loadposInt;
		loadHolder.position = loadTemp;
		// A missing "coins" key reads as 0.
		score = PlayerPrefs.GetInt("coins");
		coinText.text = score.ToString();
		// The new text shows only after Commit.
		coinText.Commit();
		StartCoroutine(oneTimer());
	}
	
	public virtual void  Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit();
		}
		// The penguin patrols between x 4 and 8, turning only after passing a bound, so it can
		// overshoot by one frame's step: speed 2 at 0.02 s per frame gives up to 0.04.
		if (penguin.position.x < 8 && goingRight)
		{
			float posdelta = penguin.position.x + (speed * Time.deltaTime);
			Vector3 temp = penguin.position;
			temp.x = posdelta;
			penguin.position = temp;
		}
		if (penguin.position.x > 8)
		{
			goingRight = false;
		}
		if (penguin.position.x > 4 && goingRight == false)
		{
			float posdelta2 = penguin.position.x + (-speed * Time.deltaTime);
			Vector3 temp2 = penguin.position;
			temp2.x = posdelta2;
			penguin.position = temp2;
		}
		if (penguin.position.x < 4)
		{
			goingRight = true;
		}
	}
	
	public virtual IEnumerator  oneTimer()
	{
		// WaitForSeconds uses scaled time; the buttons land 1.5 s after Start.
		yield return new WaitForSeconds(0.5f);
		float titlePos = 3;
		Vector3 temp = title.position;
		temp.y = titlePos;
		title.position = temp;
		audio.PlayOneShot(bam);
		yield return new WaitForSeconds(1);
		float b1Pos = 0.75f;
		Vector3 temp3 = b1.position;
		temp3.y = b1Pos;
		b1.position = temp3;
		float csPos = -2.75f;
		Vector3 temp4 = cs.position;
		temp4.y = csPos;
		cs.position = temp4;
		float b2Pos = -4.5f;
		Vector3 temp5 = b2.position;
		temp5.y = b2Pos;
		b2.position = temp5;
		int gamebtnPos =  - 1;
		Vector3 temp6 = moreGamesbtn.position;
		temp6.y = gamebtnPos;
		moreGamesbtn.position = temp6;
		audio.PlayOneShot(bam);
	}
}
