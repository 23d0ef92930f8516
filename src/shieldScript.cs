/*
 * Shows the attached particle effect only while coinCollisionScript.hasShield is true, rechecking
 * the flag every frame.
 */
using UnityEngine;

[System.Serializable]
public class shieldScript : MonoBehaviour
{
    public void Start()
    {
        // Keeps the effect hidden until Update first reads the flag.
        particleSystem.enableEmission = false;

    }
    public void Update()
    {
        if (coinCollisionScript.hasShield == true)
            particleSystem.enableEmission = true;

        else
            particleSystem.enableEmission = false;
    }
    public void Main()
    { }
}
