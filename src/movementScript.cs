using UnityEngine;

/// <summary>
/// The movement code: while a run is on, it moves its object left while lb is held and right while
/// rb is held, reading the steering flags that buttonScript sets.
/// </summary>
public class movementScript : MonoBehaviour {
	
	public float speed;
	
	public void Update () {
		if(BestFallDownScript.alive){
			Vector3 pos = transform.position;
			if(buttonScript.lbDown)
				pos.x -= speed * Time.deltaTime;
			if(buttonScript.rbDown)
				pos.x += speed * Time.deltaTime;
			transform.position = pos;
		}
	}
}
