/*
 * Removes its own GameObject four seconds after Start runs.
 */
using UnityEngine;

public class destroy : MonoBehaviour {
	
	void Start () {
		Destroy(this.gameObject, 4.0f);
	}
}
