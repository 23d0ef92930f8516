// Stand-in for PlayHaven's content requester, the component on buttonScript.phrequester: it
// fetches no content, and prints the request.
using UnityEngine;

public class PlayHavenContentRequester : MonoBehaviour
{
	public void RequestPlayHavenContent()
	{
		print("PlayHaven content requested");
	}
}
