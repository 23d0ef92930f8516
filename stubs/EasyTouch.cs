// Stand-in for EasyTouch's gesture: what a touch hands to On_SimpleTap, On_TouchDown, On_TouchUp
// and On_Drag. The host fills it in.
using UnityEngine;

public class Gesture
{
	public Vector2 swipeVector;
}
