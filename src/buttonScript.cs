/*
 * One component is shared by many buttons, and the GameObject's tag picks what each one does when
 * a gesture callback reaches it. Taps load scenes by index, forward messages to the object in
 * MCamera, or spend the saved "coins" PlayerPrefs value to set a purchase flag. Coins earned in a
 * run sit in the static coinCollisionScript.coinCount and are added to the saved total before
 * leaving for scene 3 or 1. The static lbDown and rbDown are shared by every instance and follow
 * touches on "lb" and "rb". In scene 3, Start finds the coin label and On_Drag scrolls the camera.
 */
using UnityEngine;
using System.Collections;

public class buttonScript : MonoBehaviour {

	/// <summary>
	/// Raised to y 100 by the "Play" tap and set back to y 0 by offOptions.
	/// </summary>
	public Transform loadHolder;
	public Transform loadText;
	public Transform MCamera;
	/// <summary>
	/// Coins left after a purchase, shown on coinTexts and saved.
	/// </summary>
	private int cost;
	public GameObject phrequester;
	/// <summary>
	/// In scene 3, Start replaces this with the first object tagged "coinCount".
	/// </summary>
	public tk2dTextMesh coinTexts;
	/// <summary>
	/// Static, so every instance reads and writes the same pair; each touch down sets one and
	/// clears the other.
	/// </summary>
	static public bool lbDown;
	static public bool rbDown;
	/// <summary>
	/// Saved coin total, read just before a purchase is checked.
	/// </summary>
	public int usedtobeCoins;
	
	public AudioClip sound;
	public AudioClip noSound;
	
	
	private bool fp;
	private bool sp;
	/// <summary>
	/// sb, db, yb, fps and sp block a second purchase on the same button for as long as this
	/// component lives.
	/// </summary>
	private bool sb;
	private bool db;
	private bool fps;
	private bool yb;
	/// <summary>
	/// Shared by all running On_Drag loops; a drag the other way flips it, and that ends the loops
	/// already running.
	/// </summary>
	private bool scrollDown;
	
	/// <summary>
	/// Each tag is tested in its own if, so only the blocks whose tag matches run and the rest are
	/// skipped.
	/// </summary>
	public void On_SimpleTap (Gesture gesture)
	{
		if(gameObject.tag == "db" && coinCollisionScript.dynoVisible == true)
		{
			print(" dynomite dynomite made it here");
			// Cleared first, so further taps do nothing until coinCollisionScript sets it again.
			coinCollisionScript.dynoVisible = false;
			MCamera.SendMessage("dynoPressed");
			MCamera.SendMessage("Akaboom");
			// "dynt" keeps a running count across sessions; once it reaches 50, every later tap
			// also sends "Abkos" (stored 49 becomes 50 and the message is sent).
			int dyn = PlayerPrefs.GetInt("dynt");
			dyn++;
			PlayerPrefs.SetInt("dynt",dyn);
			if(dyn >= 50)
				MCamera.SendMessage("Abkos");
			
		}
		
			if(gameObject.tag == "Restart")
		{
			print("restart");
			MCamera.SendMessage("Restart");
			
			// Clears all five purchase flags so bought items do not carry into the next run.
			PlayerPrefs.SetInt("shieldBuy",0);
			PlayerPrefs.SetInt("dynoBuy",0);
			PlayerPrefs.SetInt("yetiBuy",0);
			PlayerPrefs.SetInt("firstPoints",0);
			PlayerPrefs.SetInt("secondPoints",0);
		}
		
		
		if(gameObject.tag == "Submit")
		{
			print("Submit");
			MCamera.SendMessage("Submit");
		}
		
		
		if(gameObject.tag == "buyStuff")
		{
			print("loadl3");
			
			PlayerPrefs.SetInt("shieldBuy",0);
			PlayerPrefs.SetInt("dynoBuy",0);
			PlayerPrefs.SetInt("yetiBuy",0);
			PlayerPrefs.SetInt("firstPoints",0);
			PlayerPrefs.SetInt("secondPoints",0);
			
			// Banks the run's coins, for example saved 40 plus coinCount 15 gives 55, then zeroes
			// coinCount so the same coins are not added twice.
			int coins = PlayerPrefs.GetInt ("coins");
			int addCoins = coinCollisionScript.coinCount + coins;
			PlayerPrefs.SetInt("coins", addCoins);
			
			coinCollisionScript.coinCount = 0;
			
			TapForTap.RemoveAdView();
			Application.LoadLevel(3);
		}
		
		
		
		if(gameObject.tag == "QuitM")
		{
			print("quit");
			Application.Quit();
		}
		
			if(gameObject.tag == "Quit")
		{
			// From scene 4 it goes straight to scene 1 without banking; from any other scene it
			// banks the run's coins first.
			if (Application.loadedLevel == 4)
				Application.LoadLevel(1);
			else
			{
			print("quit");
			TapForTap.RemoveAdView();
			int coins = PlayerPrefs.GetInt ("coins");
			int addCoins = coinCollisionScript.coinCount + coins;
			PlayerPrefs.SetInt("coins", addCoins);
			
			coinCollisionScript.coinCount = 0;
			Application.LoadLevel(1);
			}
			
		}

		if(gameObject.tag == "Play")
		{
			TapForTap.RemoveAdView();
			// Places loadHolder and loadText before the scene 2 load starts.
			Vector3 lpos = this.loadHolder.position;
			lpos.y = 100;
			loadHolder.position = lpos;
			
			Vector3 lpos1 = this.loadText.position;
			lpos1.y = 0;
			loadText.position = lpos1;
			
			Application.LoadLevel(2);
		}
		

			if(gameObject.tag == "htp")
		{
			TapForTap.RemoveAdView();
			Application.LoadLevel(4);
		}
		
		
			if(gameObject.tag == "options")
		{
			TapForTap.RemoveAdView();
			Application.LoadLevel(5);
		}
		
		
			if(gameObject.tag == "leaderboard")
		{
			print ("leaderboard");
			MCamera.SendMessage("leaderboard");
		}
		
			if(gameObject.tag == "moreGames") 	
		{
			TapForTap.RemoveAdView();
			print ("moregamespressed");
			phrequester.SendMessage("RequestPlayHavenContent");
		
		}
		
		if(gameObject.tag == "lplay")
		{
			print ("letsPlay");
			Application.LoadLevel(2);
		}
		
		if(gameObject.tag == "upgrade")
		{
		// Reads the saved total but spends nothing.
		usedtobeCoins = PlayerPrefs.GetInt("coins");

			print ("Premium");
			audio.PlayOneShot(sound);
			Application.OpenURL("market://details?id=com.cyberen.penguinpremium");
		}
		
		if(gameObject.tag == "shieldBuy" && sb == false)
		{
			usedtobeCoins = PlayerPrefs.GetInt("coins");
			// With 30 coins the price of 25 leaves 5. Below 25, Nem runs and sb stays false, so
			// the button can be tried again.
			if(usedtobeCoins >= 25)
			{
				sb = true;
				PlayerPrefs.SetInt("coins", (usedtobeCoins - 25));
				print ("shieldBuy");
				PlayerPrefs.SetInt("shieldBuy", 1);

		
				
					// TextMesh1 goes back to z 5 and TextMesh3 forward to z -1, which swaps their
					// depth under this button.
					Vector3 s1pos = 	transform.Find("TextMesh1").localPosition;
					s1pos.z = 5;
					transform.Find("TextMesh1").localPosition = s1pos;
					
					
					Vector3 pos = 	transform.Find("TextMesh3").localPosition;
					pos.z = -1;
					transform.Find("TextMesh3").localPosition = pos;
					
					cost = usedtobeCoins - 25;
					// Needs coinTexts to be set, either in the inspector or by Start in scene 3.
					coinTexts.text = (cost.ToString());
					coinTexts.Commit();
					
					PlayerPrefs.SetInt("coins", cost);

		audio.PlayOneShot(sound);
			}
				else
					Nem();
			
			 
		}
		
		if(gameObject.tag == "dynoBuy" && db == false)
		{
			usedtobeCoins = PlayerPrefs.GetInt("coins");
			// Same steps as the shield purchase, at a price of 35.
			if(usedtobeCoins >= 35)
			{
				db = true;
				audio.PlayOneShot(sound);
				PlayerPrefs.SetInt("coins", (usedtobeCoins - 35));
				print ("dynoBuy");
				PlayerPrefs.SetInt("dynoBuy", 1);
				

				
					Vector3 d1pos = 	transform.Find("TextMesh1").localPosition;
					d1pos.z = 5;
					transform.Find("TextMesh1").localPosition = d1pos;
					
					
					Vector3 pos = 	transform.Find("TextMesh3").localPosition;
					pos.z = -1;
					transform.Find("TextMesh3").localPosition = pos;
					
					 
					
					cost = usedtobeCoins - 35;
					coinTexts.text = (cost.ToString());
					coinTexts.Commit();
					
					PlayerPrefs.SetInt("coins", cost);
		
			}
				else 
					Nem();
			
			
		}
		
		if(gameObject.tag == "yetiBuy" && yb == false)
		{
			usedtobeCoins = PlayerPrefs.GetInt("coins");
			// Same steps at a price of 100.
			if(usedtobeCoins >= 100)
			{
				yb = true;
				audio.PlayOneShot(sound);
				PlayerPrefs.SetInt("coins", (usedtobeCoins - 100));
				print ("yetiBuy");
				PlayerPrefs.SetInt("yetiBuy", 1);

				
					Vector3 y1pos = 	transform.Find("TextMesh1").localPosition;
					y1pos.z = 5;
					transform.Find("TextMesh1").localPosition = y1pos;
					
					
					Vector3 pos = 	transform.Find("TextMesh3").localPosition;
					pos.z = -1;
					transform.Find("TextMesh3").localPosition = pos;
					
					
					cost = usedtobeCoins - 100;
					coinTexts.text = (cost.ToString());
					coinTexts.Commit();
					
					PlayerPrefs.SetInt("coins", cost);
			}
			else 
				Nem();
			
			 
		}
		
		if(gameObject.tag == "firstPoints" && fps == false)
		{
			
			usedtobeCoins = PlayerPrefs.GetInt("coins");
			// Same steps at a price of 12.
			if(usedtobeCoins >= 12)
			{
				fps = true;
				audio.PlayOneShot(sound);
				PlayerPrefs.SetInt("coins", (usedtobeCoins - 12));
				print ("fPoints");
				PlayerPrefs.SetInt("firstPoints", 1);
				
					Vector3 f1pos = 	transform.Find("TextMesh1").localPosition;
					f1pos.z = 5;
					transform.Find("TextMesh1").localPosition = f1pos;
					
					
					Vector3 pos = 	transform.Find("TextMesh3").localPosition;
					pos.z = -1;
					transform.Find("TextMesh3").localPosition = pos;
					
					cost = usedtobeCoins - 12;
					coinTexts.text = (cost.ToString());
					coinTexts.Commit();
					
					PlayerPrefs.SetInt("coins", cost);
			}
			else 
				Nem();
			
			
		}
		
		
		if(gameObject.tag == "secondPoints" && sp == false)
		{
			usedtobeCoins = PlayerPrefs.GetInt("coins");
			// Same steps at a price of 22.
			if(usedtobeCoins >= 22)
			{
				sp = true;
				audio.PlayOneShot(sound);
				PlayerPrefs.SetInt("coins", (usedtobeCoins - 22));
				print ("sPoints");
				PlayerPrefs.SetInt("secondPoints", 1);
				
					Vector3 s2pos = 	transform.Find("TextMesh1").localPosition;
					s2pos.z = 5;
					transform.Find("TextMesh1").localPosition = s2pos;
					
					
					Vector3 pos = 	transform.Find("TextMesh3").localPosition;
					pos.z = -1;
					transform.Find("TextMesh3").localPosition = pos;
					
					cost = usedtobeCoins - 22;
					coinTexts.text = (cost.ToString());
					coinTexts.Commit();
					
					PlayerPrefs.SetInt("coins", cost);
			}
				else
					Nem();
		}
		
		// Only plays the sound.
		if(gameObject.tag == "gmc")
		{
			audio.PlayOneShot(sound);
			print ("gmc");
		}
		
	}
	
	/// <summary>
	/// Feedback for a purchase that is refused because the saved total is below the price.
	/// </summary>
	public void Nem()
	{
		print ("Not enough Coins");
		audio.PlayOneShot(noSound);
	}
		
		
		public void Start ()
		{
			// Needs at least one object tagged "coinCount" in scene 3, or indexing the empty array
			// throws.
			if (Application.loadedLevel == 3)
			{
			GameObject[] coinCount = GameObject.FindGameObjectsWithTag("coinCount");
			coinTexts = (tk2dTextMesh)coinCount[0].GetComponent(typeof(tk2dTextMesh));
			}
		}
		
	/// <summary>
	/// Runs as a coroutine, stepping the camera 0.02 every 0.02 s between y -5 and y 0, about 5 s
	/// end to end. Each drag starts another loop, so repeated drags move it faster; a drag the
	/// other way ends the loops before it.
	/// </summary>
	public IEnumerator On_Drag (Gesture gesture)
	{
		// Does nothing outside scene 3.
		if (Application.loadedLevel == 3)
		{
		print("webmoving");
		Vector2 swipeVector = gesture.swipeVector;
		
			
			// A positive swipe y moves the camera down and a negative one moves it up; a swipe
			// with y 0 moves nothing.
			if(swipeVector.y > 0)
			{
			scrollDown = true;
			// The loop also stops once the camera passes the bound, so a drag started at the bound
			// runs no steps.
			while(MCamera.position.y > -5 && scrollDown == true)
			{
				Vector3 pos = MCamera.position;
				pos.y = MCamera.position.y -.02f;
				MCamera.position = pos;
				yield return new WaitForSeconds(.02f);
			}
			}
			
			if(swipeVector.y < 0)
			{
			scrollDown = false;
			while(MCamera.position.y < 0 && scrollDown == false)
			{
				
				Vector3 pos = MCamera.position;
				pos.y = MCamera.position.y +.02f;
				MCamera.position = pos;
				yield return new WaitForSeconds(.02f);
			}
			}
		}
	}
		
		
		/// <summary>
		/// A touch down on "rb" or "lb" also clears the other side's flag.
		/// </summary>
		public void On_TouchDown (Gesture gesture)
	{
		if(gameObject.tag == "rb")
		{
			rbDown = true;
			lbDown = false;
		}
		
		if(gameObject.tag == "lb")
		{
			rbDown = false;
			lbDown = true;
		}
		

	}
	
	
	
	public void On_TouchUp (Gesture gesture)
	{
		// Clears only this button's flag, so a later press on the other side keeps its own flag.
		if(gameObject.tag == "rb")
		{
			rbDown = false;
		}
		
		if(gameObject.tag == "lb")
		{
			lbDown = false;
		}
		
		

	}
	
	public void offOptions()
	{
				// Puts loadHolder back at y 0, the reverse of the raise done by the "Play" tap.
				Vector3 lpos = this.loadHolder.position;
				
				lpos.y = 0;
				loadHolder.position = lpos;
	}
		
}
