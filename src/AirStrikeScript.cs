using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// The HUD's airstrike. The explosion object is a trigger named Constants.N_A_EXPLOSION placed by
/// the scene over the ground the enemies cross; each enemy it touches while active takes
/// Constants.AIRSTRIKE_DAMAGE.
/// </summary>
public class AirStrikeScript : MonoBehaviour {

	const float STRIKE_TIME = 3f;

	public static event Action OnAirstrikeComplete;

	public GameObject explosion;

	public void launchStrike()
	{
		// Level 1 gives 30 + 5 = 35.
		Constants.AIRSTRIKE_DAMAGE = Constants.AIR_STRIKE_BASE_DAMAGE + PreferenceManager.getAirStrikeLevel() * Constants.SPECIAL_POWER_DAMAGE_UPGRADE;
		// Started by name so that resetPowerSettings can stop it.
		StartCoroutine("strike");
	}

	IEnumerator strike()
	{
		explosion.SetActive(true);
		yield return new WaitForSeconds(STRIKE_TIME);
		explosion.SetActive(false);
		if(OnAirstrikeComplete != null)
			OnAirstrikeComplete();
	}

	/// <summary>
	/// Ends a strike at once, without OnAirstrikeComplete.
	/// </summary>
	public void resetPowerSettings()
	{
		StopCoroutine("strike");
		explosion.SetActive(false);
	}
}
