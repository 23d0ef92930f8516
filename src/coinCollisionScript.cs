/*
 * Runs a pickup or hazard according to its own tag. When the object tagged PlayerBottom enters its
 * trigger, it adds points, raises the shield or the dyno button, or, for the yeti and bomb tags,
 * either uses up the shield or ends the run by setting BestFallDownScript.alive to false. Start
 * launches a four-second timer that removes untouched pickups or detonates bombs. Update spins
 * plain coins and tears the object down once alive is false. hasShield and dynoVisible are static,
 * so every instance and crystalCollisionScript share one flag, and the shield visual is the first
 * object tagged shield.
 */
using UnityEngine;
using System.Collections;

public class coinCollisionScript : MonoBehaviour {
	
	public AudioClip ding;
	public AudioClip hurt;
	public AudioClip yetiSound;
	public AudioClip bust;
	public AudioClip shieldUp;
	public AudioClip dynoUp;
	public AudioClip bombSound;
	public AudioClip shieldDown;
	public AudioClip bes;
	public Transform bombExplosion;
	public Transform bombExplosionSmall;
	public Transform poof;
	
	/// <summary>
	/// Starts at 1 and rises by one per coin collected; it is static, so all coins add to the same
	/// total.
	/// </summary>
	static public int coinCount = 1;
	static public bool dynoVisible;
	static public bool hasShield;
	
	/// <summary>
	/// Cleared on the first PlayerBottom contact; destroyer then skips the expiry poof and Update
	/// stops re-enabling the renderer.
	/// </summary>
	private bool notTouched = true;
	private tk2dSprite sprite;
	
	public GameObject MCamera;
	
	/// <summary>
	/// Declared as a coroutine so the unshielded bomb branch can wait a second before scheduling
	/// its own destruction.
	/// </summary>
	public IEnumerator OnTriggerEnter(Collider collision){
		if(collision.gameObject.tag == "crystals"){
		}
		if(collision.gameObject.tag == "coins"){
		}
		if(collision.gameObject.tag == "PlayerBottom"){
			// Cleared before any tag test, so a yeti or bomb hit also cancels the four-second
			// expiry path.
			notTouched = false;
			
			if(this.gameObject.tag == "coins"){
				sprite = (tk2dSprite) this.gameObject.GetComponent(typeof(tk2dSprite));
				// Zero scale hides the sprite at once while the object lives another 0.3 s,
				// letting the ding finish on its AudioSource.
				sprite.scale = new Vector3(0,0,0);
				this.renderer.enabled = false;
				coinCount += 1;
				this.audio.PlayOneShot(ding);
				BestFallDownScript.coinPoints += 50;
				Destroy(this.gameObject, 0.3f);
			}
			// The shield and dyno pickups only count while the player is alive.
			if(this.gameObject.tag == "shieldCoins" && BestFallDownScript.alive == true){
				BestFallDownScript.coinPoints += 75;
				hasShield = true;
				this.renderer.enabled = false;
				this.audio.PlayOneShot(shieldUp);
				GameObject[] gos;
				gos = GameObject.FindGameObjectsWithTag("shield");
				gos[0].renderer.enabled = true;
				Destroy(this.gameObject, 0.3f);
			}
			if(this.gameObject.tag == "dynoCoins"  && BestFallDownScript.alive == true){
				BestFallDownScript.coinPoints += 75;
				sprite = (tk2dSprite) this.gameObject.GetComponent(typeof(tk2dSprite));
				sprite.scale = new Vector3(0,0,0);
				GameObject[] goBtn;
				goBtn = GameObject.FindGameObjectsWithTag("dynoButton");
					Vector3 pos = goBtn[0].transform.position;
					// Shows the first dynoButton object by moving it to y 3.5.
					pos.y = 3.5f;
					goBtn[0].transform.position = pos;
				dynoVisible = true;
				this.audio.PlayOneShot(dynoUp);
				Destroy(this.gameObject, 1.0f);
			}
			if(this.gameObject.tag == "yetiMonster"){
				// With a shield, the yeti is absorbed: it hides, the shared flag and shield visual
				// are turned off, and it is removed after 0.2 s.
				if(hasShield == true){
				this.renderer.enabled = false;
					this.audio.PlayOneShot(shieldDown);
				hasShield = false;
					GameObject[] go;
					go = GameObject.FindGameObjectsWithTag("shield");
					go[0].renderer.enabled = false;
				Destroy(this.gameObject, 0.2f);
				}
				else{
					// Without a shield, the camera receives "Ayeti" and yetiIsHere carries the
					// player off.
					BestFallDownScript.alive = false;
					MCamera.SendMessage("Ayeti");
					StartCoroutine(yetiIsHere());
				}
			}
			if(this.gameObject.tag == "bombCoins"){
				sprite = (tk2dSprite) this.gameObject.GetComponent(typeof(tk2dSprite));
				sprite.scale = new Vector3(0,0,0);
				Instantiate(bombExplosion, new Vector3(transform.position.x, transform.position.y + 1, -2.0f), Quaternion.identity);
				this.renderer.enabled = false;
				this.audio.PlayOneShot(bombSound);
				if(hasShield == true){
					this.renderer.enabled = false;
					this.audio.PlayOneShot(shieldDown);
					hasShield = false;
					Destroy(this.gameObject, 1.0f);
					GameObject[] go;
					go = GameObject.FindGameObjectsWithTag("shield");
					go[0].renderer.enabled = false;
				}
				else{
					// alive is cleared before the wait, so during that second Update also clears
					// hasShield and schedules destruction.
					BestFallDownScript.alive = false;
					yield return new WaitForSeconds (1);
						Destroy(this.gameObject, 0.5f);
				}
			}
			
		}
	}
	
	public void Start () {
		StartCoroutine(destroyer());
		GameObject[] gos;
        gos = GameObject.FindGameObjectsWithTag("MainCamera");
        // Overwrites any inspector value with the first MainCamera-tagged object.
        MCamera = gos[0];
	}
	public IEnumerator destroyer () {
		// Non-bomb objects vanish with a poof after 4 s only if never touched; bombs skip that
		// check and, if still present, explode with the small effect.
		if(this.gameObject.tag != "bombCoins"){
		yield return new WaitForSeconds (4);
			if(notTouched == true){
				this.audio.PlayOneShot(bust);
				Instantiate(poof, new Vector3(transform.position.x, transform.position.y, transform.position.z), Quaternion.identity);
					Destroy(this.gameObject, 0.3f);
			}
		}
		else{
			
		yield return new WaitForSeconds (4);
			sprite = (tk2dSprite) this.gameObject.GetComponent(typeof(tk2dSprite));
			sprite.scale = new Vector3(0,0,0);
			Instantiate(bombExplosionSmall, new Vector3(transform.position.x, transform.position.y + 1, -2.0f), Quaternion.identity);
			this.audio.PlayOneShot(bes);
			this.renderer.enabled = false;
			Destroy(this.gameObject, 0.3f);
		}
	}
	
	public void Update () {
		if(this.gameObject.tag != "bombCoins" && this.gameObject.tag != "dynoCoins" && this.gameObject.tag != "yetiMonster"){
			// Spins at 70 degrees per second clockwise about z, independent of frame rate.
			transform.Rotate(new Vector3(0, 0, -70) * Time.deltaTime);
		}
		if(this.gameObject.tag == "bombCoins"){
			bombFunction();
		}
		if(BestFallDownScript.alive == false){
			hasShield = false;
			Destroy(this.gameObject, 3.4f);
		}
		// Keeps an untouched object visible every frame during play.
		if(BestFallDownScript.alive == true && notTouched == true){
			this.renderer.enabled = true;
		}
	}
	
	public void bombFunction (){
	
	}
	
	/// <summary>
	/// Moves both the player and the yeti to z -2, lifts the yeti 1 unit, and places the player 3.5
	/// above it at the same x, turned -90 degrees.
	/// </summary>
	public IEnumerator yetiIsHere () {
		GameObject[] p;
		p = GameObject.FindGameObjectsWithTag("PlayerBottom");
		
		this.audio.PlayOneShot(hurt);
		this.audio.PlayOneShot(yetiSound);
		Vector3 pPos = p[0].transform.position;
			pPos.z = -2;
			p[0].transform.position = pPos;
		Vector3 Pos = transform.position;
			Pos.z = -2;
			transform.position = Pos;	
		Vector3 pos3 = transform.position;
			pos3.y = transform.position.y + 1.0f;
			transform.position = pos3;
		Vector3 pPos2 = p[0].transform.position;
			pPos2.y = transform.position.y + 3.5f;
			p[0].transform.position = pPos2;
		Vector3 pos4 = p[0].transform.position;
			pos4.x = transform.position.x;
			p[0].transform.position = pos4;
		Vector3 pos5 = p[0].transform.localEulerAngles;
			pos5.z = -90;
			p[0].transform.localEulerAngles = pos5;
		// Drags both objects right by 0.2 per step; starting from x 0, that is 100 steps, each
		// waiting at least 0.01 s.
		while(transform.position.x < 20)
			{ 
			Vector3 pos2 = transform.position;
			pos2.x = transform.position.x + 0.2f;
			transform.position = pos2;
			Vector3 pos6 = p[0].transform.position;
			pos6.x = transform.position.x;
			p[0].transform.position = pos6;
			yield return new WaitForSeconds (0.01f);
			}
			Vector3 pPos3 = p[0].transform.position;
				// Parks the player at y 15 once the yeti reaches x 20.
				pPos3.y = 15;
				p[0].transform.position = pPos3;
		Destroy(this.gameObject, 0.1f);
	}
}
