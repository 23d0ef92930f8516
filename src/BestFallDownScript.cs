/*
 * Runs one round of a falling-hazard game. Start launches Restart, which resets the score, the UI
 * and the purchased power-ups read from PlayerPrefs, sets alive and then starts happen, the loop
 * that drops ice crystals in waves that grow harder as seconds pass. While alive, Update builds
 * the score from play time plus bonus points, starts coinGenerate to place pickups and cheers on
 * every fourth coin. When alive is false, Update sends score achievements and runs deadMenu once.
 * The flags alive, restarting, ft and havNotDone decide which of these run.
 */
using UnityEngine;
using System.Collections;

public class BestFallDownScript : MonoBehaviour {
	private Transform[] iceCrystals;
	public Transform[] iceCrystalsClone;
	public Transform gOver;
	public Transform coins;
	public int coinDropNumber = 1;
	private bool restarting; //make sure we restart once and not over and over again on death
	/// <summary>
	/// Static, and reloaded from the "accel" pref on every Restart.
	/// </summary>
	public static int useAccel = 1;
	
	/// <summary>
	/// Bonus target that the score counts up toward. Restart zeroes it and then seeds 150 and/or
	/// 300, and dynoPressed adds 100.
	/// </summary>
	public static int coinPoints;
	
	public static bool alive = true;
	/// <summary>
	/// True while no coinGenerate batch is running. It is cleared when a batch starts and set again
	/// at the batch's end, so only one batch runs at a time.
	/// </summary>
	private bool havNotDone = true;
	
	public AudioClip yay;
	
	void Start () {
		startTime = Time.time;
		iceCrystals = iceCrystalsClone;//child game objects that we need to instantiate- snowCone
		StartCoroutine(Restart());
	}
	private int currentCoins;
	public Transform shieldCoin;
	public Transform dynoCoin;
	/// <summary>
	/// The first Restart skips RemoveAdView, because deadMenu has not yet created an ad view.
	/// </summary>
	private bool first = true;
	public Transform dynoButton;
	/// <summary>
	/// Set by dynoPressed and consumed by happen, which then pauses the drop for 2 seconds.
	/// </summary>
	public static bool dynoButtonPressed;
	public Transform dynoExplosion;
	public AudioClip dynoExploson;
	public Transform bombCoin;
	public Transform yetiCoin;
	public Transform smokeTrail;
	public Transform yeti;
	
	public bool ncFirst = true;
	
	void Update () {
		if(alive){//main game
			currentCoins = coinCollisionScript.coinCount;
			PlayTime = Time.time - startTime; //start in seconds
			
			seconds = (int)PlayTime;//now seconds
			// These sends repeat on every frame once the threshold is passed, not just once.
			if(seconds > 30){
				gameObject.transform.SendMessage("Asurvivor");
			}
			if(seconds > 60){
				gameObject.transform.SendMessage("Assurvivor");
			}
			// Adds one point per frame while the score is behind time score plus coinPoints, so a
			// bonus counts up rather than jumping. Example: with coinPoints 150, accruedPoints
			// climbs by 1 each frame for about 150 frames.
			if(points < PlayTime*5+coinPoints){
				accruedPoints ++;
			}
			
			// The value is truncated. Example: PlayTime 10.4 and accruedPoints 20 give (int)72.0 =
			// 72.
			points = (int)(PlayTime*5 + accruedPoints); //accrue scores so we don't win multiple times from one coin
			
			// seconds%8 is 0 at 0, 8, 16 and so on. havNotDone stops a second batch from starting
			// in the same second or while a batch is still running. Each batch lasts at least
			// coinDropNumber seconds.
			if(seconds%8==0 && havNotDone){
				print("coinGenerations");
				havNotDone = false;
				StartCoroutine(coinGenerate());
			}
			
				// Fires when the coin count reaches 4, 8, 12 and so on. prevCoins starts at 0, so
				// a count of 0 does not cheer.
				if(currentCoins%4 == 0 && currentCoins != prevCoins){
					prevCoins = currentCoins;
					print("can we make it here?");
					StartCoroutine(hooray());
				}
				
			tm.text = "SCORE: " + points.ToString();
			tm.Commit();
			gOverScore.text = "SCORE: " + points.ToString();
			gOverScore.Commit();
		}else if(!restarting){
		// The thresholds are not exclusive: a score of 3000 sends all three higher achievements,
		// and it does so on every dead frame.
		if (points <= 15){
			gameObject.transform.SendMessage("Aepicfail");
		}
		
		if(points >= 1000){
			gameObject.transform.SendMessage("Awts");
		}
		if(points >= 2000){
			gameObject.transform.SendMessage("Accda");
		}
		if(points >= 3000){
			gameObject.transform.SendMessage("Amoc");
		}
			
			// ft lets deadMenu start only once per death. Restart arms it again.
			if(ft){
				ft = false;
				StartCoroutine(deadMenu());
			}
			
		}
			
	}
	
	private float PlayTime;
	public int points;
	private int prevCoins;
	private int accruedPoints;
	public int howManyFall = 15;
	
	private int[] crystalFallPositions;//place to store the fall positions to check against for new positions
	
	/// <summary>
	/// Both starting values, 0 and -30, are not column values, so the first picks are unrestricted.
	/// </summary>
	private int lastPosition;
	private int lastPosition2 = -30;
	
	public int crystalForce=-15;//amount of force applied to crystals at start
	
	/// <summary>
	/// Delay in seconds between two crystals of a wave.
	/// </summary>
	public float iWaitTime = 0.002f;
	
	private float startTime;
	public tk2dTextMesh tm;
	public tk2dTextMesh gOverScore;
	public Transform btnPlay;
	public Transform btnQuit;
	public Transform gOverScoreT;
	public Transform btnSubmit;
	public Transform btnleaderboards;
	public Transform penguin;
	
	/// <summary>
	/// Drops crystals wave after wave for as long as alive holds. Difficulty is re-read from
	/// seconds at the start of each wave.
	/// </summary>
	IEnumerator happen () {
	
		while(alive){
			restarting = false;
			// Beyond 149 seconds no tier matches, so the last settings stay. The 120–149 tier
			// leaves coinDropNumber at its previous value of 5.
			if(seconds <= 15){
				howManyFall = 15;
				crystalForce = -15;
				iWaitTime = 0.5f;
				coinDropNumber = 2;
			}
			if(seconds > 15 && seconds < 30){
				howManyFall = 20;
				crystalForce = -15;
				iWaitTime = 0.4f;
				coinDropNumber = 2;
			}
			if(seconds > 29 && seconds < 45){
				howManyFall = 25;
				crystalForce =-19;
				iWaitTime = 0.3f;
				coinDropNumber = 3;
			}
			if(seconds > 44 && seconds < 60){
				howManyFall = 25;
				crystalForce = -20;
				iWaitTime = 0.3f;
				coinDropNumber = 3;
			}
			if(seconds > 59 && seconds < 90){
				howManyFall = 28;
				crystalForce = -22;
				iWaitTime = 0.3f;
				coinDropNumber = 4;
			}
			if(seconds > 89 && seconds < 120){
				howManyFall = 28;
				crystalForce = -24;
				iWaitTime = 0.3f;
				coinDropNumber = 5;
			}
			if(seconds > 119 && seconds < 150){
				howManyFall = 34;
				crystalForce = -28;
				iWaitTime = 0.3f;
			}
			
			crystalFallPositions = new int[howManyFall];
			int count=0;
			
			while(count < howManyFall)
			{
					// The int Range excludes its maximum, giving -17..17. The ifs snap this to
					// nine columns 4 apart (-17, -13, …, 15), each at the lower bound of its
					// bucket. Example: 5 becomes 3, and 16 or 17 become 15. A snapped value lies
					// only in its own bucket, so later ifs do not move it again.
					int randomCrystalFallPosition = Random.Range(-17, 18);//generate a random new position between x1 and x2
				
				if(randomCrystalFallPosition >= -17 && randomCrystalFallPosition < -13){
					randomCrystalFallPosition = -17;
				}
				if(randomCrystalFallPosition >= -13 && randomCrystalFallPosition < -9){
					randomCrystalFallPosition = -13;
				}
				if(randomCrystalFallPosition >= -9 && randomCrystalFallPosition < -5){
					randomCrystalFallPosition = -9;
				}
				if(randomCrystalFallPosition >= -5 && randomCrystalFallPosition < -1){
					randomCrystalFallPosition = -5;
				}
				if(randomCrystalFallPosition >= -1 && randomCrystalFallPosition < 3){
					randomCrystalFallPosition = -1;
				}
				if(randomCrystalFallPosition >= 3 && randomCrystalFallPosition < 7){
					randomCrystalFallPosition = 3;
				}
				if(randomCrystalFallPosition >= 7 && randomCrystalFallPosition < 11){
					randomCrystalFallPosition = 7;
				}
				if(randomCrystalFallPosition >= 11 && randomCrystalFallPosition < 15){
					randomCrystalFallPosition = 11;
				}
				if(randomCrystalFallPosition >= 15 && randomCrystalFallPosition < 19){
					randomCrystalFallPosition = 15;
				}				
				
				// Rerolls until the column differs from the two before it, so no three consecutive
				// crystals share a column. This also holds across waves, because the last
				// positions persist.
				while(randomCrystalFallPosition == lastPosition || randomCrystalFallPosition == lastPosition2)
				{//while random position matches a recent one, generate another random position
					randomCrystalFallPosition = Random.Range(-17, 18);
					
					 if(randomCrystalFallPosition >= -17 && randomCrystalFallPosition < -13){
						randomCrystalFallPosition = -17;
					}
					if(randomCrystalFallPosition >= -13 && randomCrystalFallPosition < -9){
						randomCrystalFallPosition = -13;
					}
					if(randomCrystalFallPosition >= -9 && randomCrystalFallPosition < -5){
						randomCrystalFallPosition = -9;
					}
					if(randomCrystalFallPosition >= -5 && randomCrystalFallPosition < -1){
						randomCrystalFallPosition = -5;
					}
					if(randomCrystalFallPosition >= -1 && randomCrystalFallPosition < 3){
						randomCrystalFallPosition = -1;
					}
					if(randomCrystalFallPosition >= 3 && randomCrystalFallPosition < 7){
						randomCrystalFallPosition = 3;
					}
					if(randomCrystalFallPosition >= 7 && randomCrystalFallPosition < 11){
						randomCrystalFallPosition = 7;
					}
					if(randomCrystalFallPosition >= 11 && randomCrystalFallPosition < 15){
						randomCrystalFallPosition = 11;
					}
					if(randomCrystalFallPosition >= 15 && randomCrystalFallPosition < 19){
						randomCrystalFallPosition = 15;
					}				
				
				}
				
				crystalFallPositions[count] = randomCrystalFallPosition;//add to array
				lastPosition2 = lastPosition;//the one before it, also across batches
				lastPosition = randomCrystalFallPosition;//record last position in variable
				
				//create a snow cone at random position
				//any cone that does not fit on the planet will just bounce away
				if (dynoButtonPressed) {
					dynoButtonPressed = false;
					yield return new WaitForSeconds(2);//wait for planet to fill with snow before continuing drop
				}
				
				//if player has died, break out of loop immediately
				if(!alive){
					yield break;
				}
				
				// iceCrystals must be non-empty, or Range(0, 0) indexes an empty array.
				int choose = Random.Range(0, iceCrystals.Length);
				
				// Spawned above the play area at y = 15 and pushed down by an impulse of
				// crystalForce.
				Transform clone2 = (Transform)Instantiate(iceCrystals[choose],
				new Vector3((crystalFallPositions[count]), 15, 0),
				Quaternion.identity);
				
				clone2.rigidbody.AddForce(new Vector3(0, crystalForce, 0), ForceMode.Impulse);//gives crystal just enough velocity to reach the planet
				
				yield return new WaitForSeconds(iWaitTime);
				count++;
				
			}//end while loop
			
		}
	}

	/// <summary>
	/// Resets a round and starts a new one. Each call also counts one play in the "played" pref,
	/// which unlocks an achievement at 35.
	/// </summary>
	IEnumerator Restart () {
	
		int numplayed = PlayerPrefs.GetInt("played");
		numplayed ++;
		PlayerPrefs.SetInt("played", numplayed);
		if(numplayed >= 35){
			gameObject.transform.SendMessage("Adedicated");
		}
		ncFirst = true;
		
		useAccel = PlayerPrefs.GetInt("accel");
		
		if(!first){
			TapForTap.RemoveAdView();
		}else{
			first=false;
		}
		ft = true;
	
		print("lkj;lkj;lk;lk");
		// Suppresses Update's death branch until alive is set below.
		restarting = true;
		
		accruedPoints = 0;
		coinPoints = 0;
		seconds = 0;
		
		points = 0;
		tm.text = "SCORE: " + points.ToString();
		tm.Commit();
		
		// Moves the end-of-round UI up off screen, the reverse of what deadMenu does.
		btnSubmit.position = new Vector3(btnSubmit.position.x, 30, btnSubmit.position.z);
		
		btnleaderboards.position = new Vector3(btnleaderboards.position.x, 30, btnleaderboards.position.z);
		
		penguin.eulerAngles = new Vector3(penguin.eulerAngles.x, penguin.eulerAngles.y, 0);
		yeti.eulerAngles = new Vector3(yeti.eulerAngles.x, yeti.eulerAngles.y, 0);
		
		gOver.position = new Vector3(gOver.position.x, 25, gOver.position.z);
		gOverScoreT.position = new Vector3(gOverScoreT.position.x, 30, gOverScoreT.position.z);
		btnPlay.position = new Vector3(btnPlay.position.x, 35, btnPlay.position.z);
		btnQuit.position = new Vector3(btnQuit.position.x, 40, btnQuit.position.z);
		
		howManyFall = 15;
		iWaitTime = 0.5f;
		crystalForce = -15;
		
		// Three assignments in turn set y, then z to 0, then x.
		penguin.position = new Vector3(penguin.position.x, -8.683956f, penguin.position.z);
		penguin.position = new Vector3(penguin.position.x, penguin.position.y, 0);
		penguin.position = new Vector3(-0.1394049f, penguin.position.y, penguin.position.z);
		
		coinDropNumber = 1;
		 
		yield return new WaitForSeconds(0.3f);//wait for starren to fall off

		// The timer restarts after the wait, so the wait does not count toward play time or score.
		startTime = Time.time;//start again
		
		PlayTime = 0;//start again
		
		// Purchase prefs are cleared by deadMenu, so each bought power-up lasts one round.
		if(PlayerPrefs.GetInt("shieldBuy")==1){
			coinCollisionScript.hasShield=true;
			
			GameObject[] gos = GameObject.FindGameObjectsWithTag("shield");
		 	// Requires at least one active object tagged "shield". Only the first one found is
		 	// shown.
		 	gos[0].renderer.enabled = true;
		}
		
		if(PlayerPrefs.GetInt("dynoBuy")==1){
			GameObject[] goBtn = GameObject.FindGameObjectsWithTag("dynoButton");
			goBtn[0].transform.position = new Vector3(goBtn[0].transform.position.x, 3.5f, goBtn[0].transform.position.z);
			coinCollisionScript.dynoVisible=true;
		}
		
 			if(PlayerPrefs.GetInt("yetiBuy")==1){
   				//do nothing, leave it as yeti
			}else{
				penguin.gameObject.SetActiveRecursively(true);//need to make sure cloned player is visible again......
				yeti.gameObject.SetActiveRecursively(false);
		    }
		    
			// Both can apply, giving 450 bonus points that are paid out gradually through
			// accruedPoints.
			if(PlayerPrefs.GetInt("firstPoints")==1){
				coinPoints += 150;
		    }
		    
			if(PlayerPrefs.GetInt("secondPoints")==1){
				coinPoints += 300;
		    }
		
		 GameObject[] lb = GameObject.FindGameObjectsWithTag("lb");//basic
    	GameObject lbb = lb[0]; //use just the first object, as it only exists once
  
		GameObject[] rb = GameObject.FindGameObjectsWithTag("rb");//basic
    	GameObject rbb = rb[0];
	    
	    // Re-enables the side colliders that deadMenu disabled.
	    lbb.collider.enabled = true;
	    
	    rbb.collider.enabled = true;
		
		alive=true;
		restarting = false;
		ft = true;
	// happen begins 0.2 seconds after alive is set.
	yield return new WaitForSeconds(0.2f);
				StartCoroutine(happen());//restart main game
		
		}
		
		public int seconds;
		
		void Submit(){
			// Submits the current points together with the fixed leaderboard id.
			SwarmLeaderboard.submitScoreAndShowLeaderboard(6799,points);
		}
		void leaderboard(){
			SwarmLeaderboard.showLeaderboard(6799);
		}
		
	/// <summary>
	/// Places coinDropNumber pickups one second apart, each in a column not used earlier in the
	/// batch. When done, it re-arms havNotDone.
	/// </summary>
	IEnumerator coinGenerate () {
		last1 = new int[howManyFall];
		for(int i = 0; i < last1.Length; i++){
			// 100 is a value the bucketing never produces, so at first no column is blocked. Only
			// the first coinDropNumber entries (at most 5) are written, which is well within the
			// minimum length of 15.
			last1[i]=100;
		}
		
			for(int j = 0; j < coinDropNumber; j++){
				
				// The roll is 0..10. 0 gives dynamite, 1–2 a shield, 3–4 a yeti, and 5–10 a coin,
				// so a coin comes up 6 times in 11.
				randomItem = Random.Range(0, 11);//0,1,2.. 10
				
				// The roll is -15..16, snapped to sixteen odd columns 2 apart. Example: 0 becomes
				// -1, and 16 becomes 15.
				rr = Random.Range(-15, 17);//everything but border
				if(rr==-15 || rr == -14)
				   	rr = -15;
				if(rr==-13 || rr == -12)
				   	rr = -13;
				if(rr==-11 || rr == -10)
				    rr = -11;
				if(rr==-9 || rr == -8)
				    rr = -9;
				if(rr==-7 || rr == -6)
				    rr = -7;
				if(rr==-5 || rr == -4)
				    rr = -5;
				if(rr==-3 || rr == -2)
				    rr = -3;
				if(rr==-1 || rr == 0)
				    rr = -1;
				if(rr==1 || rr == 2)
				    rr = 1;
				if(rr==3 || rr == 4)
				    rr = 3;
				if(rr==5 || rr == 6)
				    rr = 5;
				if(rr==7 || rr == 8)
				    rr = 7;
				if(rr==9 || rr == 10)
				    rr = 9;
				if(rr==11 || rr == 12)
				    rr = 11;
				if(rr==13 || rr == 14)
				    rr = 13;
				if(rr==15 || rr == 16)
				    rr = 15;
				
				// Rerolls until the column is unused in this batch.
				while(IsInArray(rr, last1) == true){
				    rr = Random.Range(-15, 17);//everything but border
					if(rr==-15 || rr == -14)
					   	rr = -15;
					if(rr==-13 || rr == -12)
					   	rr = -13;
					if(rr==-11 || rr == -10)
					    rr = -11;
					if(rr==-9 || rr == -8)
					    rr = -9;
					if(rr==-7 || rr == -6)
					    rr = -7;
					if(rr==-5 || rr == -4)
					    rr = -5;
					if(rr==-3 || rr == -2)
					    rr = -3;
					if(rr==-1 || rr == 0)
					    rr = -1;
					if(rr==1 || rr == 2)
					    rr = 1;
					if(rr==3 || rr == 4)
					    rr = 3;
					if(rr==5 || rr == 6)
					    rr = 5;
					if(rr==7 || rr == 8)
					    rr = 7;
					if(rr==9 || rr == 10)
					    rr = 9;
					if(rr==11 || rr == 12)
					    rr = 11;
					if(rr==13 || rr == 14)
					    rr = 13;
					if(rr==15 || rr == 16)
					    rr = 15;//ditto
				}
				
				last1[j] = rr;//add to last of this loop
				
					if(randomItem==1 || randomItem == 2){
						print("instantiateShield");
						
						Instantiate(shieldCoin,
						new Vector3(rr, -9.3f, 0),
						Quaternion.identity);
						yield return new WaitForSeconds(1);
						
					}
					if(randomItem == 0){
						// Before the first full second no dynamite appears, but the one-second
						// wait still happens.
						if(seconds>=1){
							print("instantiateDynomite");
							
							Instantiate(dynoCoin,
							new Vector3(rr, -9.3f, 0),
							Quaternion.identity);
						}
						yield return new WaitForSeconds(1);
						
					}
					if(randomItem == 3 || randomItem == 4){
						
						if(seconds >= 1){
							print("instantiateYeti");
							
							Instantiate(yetiCoin,
							new Vector3(rr, -8.68f, 0),
							Quaternion.identity);
							
							yield return new WaitForSeconds(1);
						}else{
							//spawn yeti on a corner
							if(rr<0){
								
								 Instantiate(yetiCoin,
								new Vector3(-7, -8.68f, 0),
								Quaternion.identity);
								last1[j] = -7;
							}else{
								 Instantiate(yetiCoin,
								new Vector3(7, -8.68f, 0),
								Quaternion.identity);
								last1[j] = 7;
							}
							
							yield return new WaitForSeconds(1);
						}
					}
				
					if(randomItem > 4){
						
						print("instantiatecoin");
						
						Instantiate(coins,
						new Vector3(rr, -9.3f, 0),
						Quaternion.identity);
						yield return new WaitForSeconds(1);
						
					}
				
			}//end for loop
			
			//once all coins are gone we need to allow a new toss - havNotDone is switched on again
			
		havNotDone = true;
		}
		
		/// <summary>
		/// Plays the cheer 0.6 seconds after the coin milestone.
		/// </summary>
		IEnumerator hooray () {
		    yield return new WaitForSeconds(0.6f);
			audio.PlayOneShot(yay);
		}
		
		/// <summary>
		/// Only acts while alive. It adds 100 bonus points, pauses the crystal drop through
		/// dynoButtonPressed, hides the button and spawns three explosions across the ground.
		/// </summary>
		void dynoPressed () {
			
			if(alive){
			dynoButtonPressed = true;
			coinPoints += 100;
			audio.PlayOneShot(dynoExploson);
			dynoButton.position = new Vector3(dynoButton.position.x, 30, dynoButton.position.z);
			Instantiate(dynoExplosion,
						new Vector3(7, -3.8f, 0),
						Quaternion.identity);
			Instantiate(dynoExplosion,
			new Vector3(-7, -3.8f, 0),
			Quaternion.identity);
			Instantiate(dynoExplosion,
			new Vector3(0, -3.8f, 0),
			Quaternion.identity);
			
			}
		
		}
	
	private bool ft = true;
	
	/// <summary>
	/// Shows an ad, then disables the side colliders and hides the dynamite button. After 3 seconds
	/// it clears every purchase pref and moves the game-over score and buttons on screen.
	/// </summary>
	IEnumerator deadMenu(){
		    TapForTap.CreateAdView(TapForTapVerticalAlignment.Bottom, TapForTapHorizontalAlignment.Right);
		
		 GameObject[] lb = GameObject.FindGameObjectsWithTag("lb");//basic
    	GameObject lbb = lb[0]; //use just the first object, as it only exists once
  
		GameObject[] rb = GameObject.FindGameObjectsWithTag("rb");//basic
    	GameObject rbb = rb[0];
	    
	    lbb.collider.enabled = false;
	    
	    rbb.collider.enabled = false;
		
		dynoButton.position = new Vector3(dynoButton.position.x, 30, dynoButton.position.z);
		coinCollisionScript.dynoVisible = false;
		
		yield return new WaitForSeconds(3);
		
		PlayerPrefs.SetInt("shieldBuy", 0);
		PlayerPrefs.SetInt("dynoBuy", 0);//reset these values
		PlayerPrefs.SetInt("yetiBuy", 0);
		PlayerPrefs.SetInt("firstPoints", 0);
		PlayerPrefs.SetInt("secondPoints", 0);
		//reset all of these in only one place as everything loads from prefs elsewhere
		
		gOver.position = new Vector3(gOver.position.x, 5, gOver.position.z);
		gOverScoreT.position = new Vector3(gOverScoreT.position.x, 1, gOverScoreT.position.z);
		
		btnSubmit.position = new Vector3(btnSubmit.position.x, -5, btnSubmit.position.z);
		btnleaderboards.position = new Vector3(btnleaderboards.position.x, -5, btnleaderboards.position.z);
		btnPlay.position = new Vector3(btnPlay.position.x, -3, btnPlay.position.z);
		btnQuit.position = new Vector3(btnQuit.position.x, -7, btnQuit.position.z);
	}
	
	/// <summary>
	/// Linear search that returns true on the first match.
	/// </summary>
	bool IsInArray (int element, int[] arr){
		for(int i =0; i < arr.Length; i++){
			if(element == arr[i]){
				return true;
			}
		}
		return false;
	}
	
	private int[] last1;
	private int randomItem;
	private int rr;
	
	private int reseter;
}
