using UnityEngine;

/// <summary>
/// Receives the achievement messages sent to the game's camera. Each achievement unlocks once: it
/// is kept in PlayerPrefs under its name, so later sends do nothing more.
/// </summary>
public class achievementScript : MonoBehaviour {
	
	public void Asurvivor () { unlock("survivor"); }
	public void Assurvivor () { unlock("ssurvivor"); }
	public void Aepicfail () { unlock("epicfail"); }
	public void Awts () { unlock("wts"); }
	public void Accda () { unlock("ccda"); }
	public void Amoc () { unlock("moc"); }
	public void Adedicated () { unlock("dedicated"); }
	public void Ayeti () { unlock("yeti"); }
	public void Asplat () { unlock("splat"); }
	public void Akaboom () { unlock("kaboom"); }
	public void Abkos () { unlock("bkos"); }
	
	void unlock (string achievement) {
		if(PlayerPrefs.GetInt(achievement) == 1)
			return;
		PlayerPrefs.SetInt(achievement, 1);
		print("achievement unlocked: " + achievement);
	}
}
