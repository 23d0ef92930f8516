/*
 * Makes a falling crystal hazard. Touching the Player either spends the shared shield flag from
 * coinCollisionScript or kills the player, leaving a splat at the first PlayerBottom object and
 * moving that object to y 15. Touching the ground removes the crystal after a second.
 */
using UnityEngine;

public class crystalCollisionScript : MonoBehaviour {
	
	private Transform pickup;
	public AudioClip shatter;
	public AudioClip Lose;
	public AudioClip shieldDown;
	public Transform splat;
	
	public GameObject MCamera;
	
	private bool dead;
	public void OnTriggerEnter(Collider collision){
		if(collision.gameObject.tag == "crystals"){
			
		}
		if(collision.gameObject.tag == "Player"){
			// The shield absorbs one crystal: the crystal hides and the shield visual is switched
			// off.
			if(coinCollisionScript.hasShield == true){
				this.renderer.enabled = false;
				this.audio.PlayOneShot(shieldDown);
				coinCollisionScript.hasShield = false;
				print("shieldsDown");
				Destroy(this.gameObject, 1.0f);
				GameObject[] go;
				go = GameObject.FindGameObjectsWithTag("shield");
				go[0].renderer.enabled = false;
			}
			else{
			// The camera is told "Asplat", and alive is set to false, which makes every coin and
			// crystal clear itself in its own Update.
			MCamera.SendMessage("Asplat");
				this.audio.PlayOneShot(Lose);
				GameObject[] goPlayBot;
				goPlayBot = GameObject.FindGameObjectsWithTag("PlayerBottom");
				GameObject go1 = goPlayBot[0];
				Instantiate(splat, new Vector3(go1.transform.position.x, go1.transform.position.y + 1, -3.0f), Quaternion.identity);
				go1.renderer.enabled = false;
				dead = true;
				BestFallDownScript.alive = false;
				Vector3 pPos3 = go1.transform.position;
					pPos3.y = 15;
					go1.transform.position = pPos3;
				print("youlose");
				Destroy(this.gameObject, 2.0f);
			}
		}
		if(collision.gameObject.tag == "ground"){
			Destroy(this.gameObject, 1.0f);
		}
	}
	
	public void Update () {
		if(BestFallDownScript.alive == true){
			dead = false;
		}
		// Hiding the crystal and disabling its collider stops further hits during the delay before
		// it is destroyed.
		if(BestFallDownScript.alive == false){
			this.renderer.enabled = false;
			this.collider.enabled = false;
			Destroy(this.gameObject, 1.0f);
		}
		// Pressing the dyno button clears every crystal within 0.1 s.
		if(BestFallDownScript.dynoButtonPressed){
			this.renderer.enabled = false;
			this.collider.enabled = false;
			Destroy(this.gameObject, 0.1f);
		}
	}
	
	void Start () {
		GameObject[] gos;
        gos = GameObject.FindGameObjectsWithTag("MainCamera");
        MCamera = gos[0];
	}
}
