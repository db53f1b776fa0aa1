using UnityEngine;

/// <summary>
/// The first round's tutorial on the HUD's TutorialPanel. Continue starts the round and points to
/// the airstrike, the airstrike points to the power refill, and the first refill sends five more
/// soldiers. The panel closes and the tutorial is saved as shown when the level completes.
/// </summary>
public class GameTutorial : MonoBehaviour {

	public HudScript hud;
	/// <summary>
	/// The opening text with the continue button.
	/// </summary>
	public GameObject dialog;
	public GameObject airstrikeHint;
	public GameObject refillHint;

	void OnEnable()
	{
		HudScript.OnAirstrikePressed += onAirstrikePressed;
		HudScript.OnRefillBtnPressed += onRefillPressed;
		EnemySpawnManager.OnLevelCompleted += onLevelCompleted;
	}

	void OnDisable()
	{
		HudScript.OnAirstrikePressed -= onAirstrikePressed;
		HudScript.OnRefillBtnPressed -= onRefillPressed;
		EnemySpawnManager.OnLevelCompleted -= onLevelCompleted;
	}

	void OnContinuePressed()
	{
		dialog.SetActive(false);
		hud.player.controlScript.isMovementDisabled = false;
		hud.onStoreClosed();
		airstrikeHint.SetActive(true);
	}

	void onAirstrikePressed()
	{
		airstrikeHint.SetActive(false);
		refillHint.SetActive(true);
	}

	/// <summary>
	/// The first refill ends the hints and sends the five soldiers, once.
	/// </summary>
	void onRefillPressed()
	{
		HudScript.OnAirstrikePressed -= onAirstrikePressed;
		HudScript.OnRefillBtnPressed -= onRefillPressed;
		airstrikeHint.SetActive(false);
		refillHint.SetActive(false);
		GameObject.FindGameObjectWithTag(Constants.T_SPAWNMANAGER).GetComponent<EnemySpawnManager>().tutorialSpawn();
		hud.updateHUD();
	}

	void onLevelCompleted()
	{
		PreferenceManager.setGameTutorialShowin();
		gameObject.SetActive(false);
	}
}
