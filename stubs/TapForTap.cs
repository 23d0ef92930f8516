// Stand-in for the TapForTap ad service: it shows no ad, and prints the ad view asked for or
// removed.
using UnityEngine;

public enum TapForTapVerticalAlignment { Bottom }
public enum TapForTapHorizontalAlignment { Right }

public class TapForTap
{
	public static void CreateAdView(TapForTapVerticalAlignment vertical, TapForTapHorizontalAlignment horizontal)
	{
		MonoBehaviour.print("ad shown at " + vertical + " " + horizontal);
	}

	public static void RemoveAdView()
	{
		MonoBehaviour.print("ad removed");
	}
}
