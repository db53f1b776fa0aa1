/*
 * Handles a rate prompt's buttons. OnYes opens the store page and grants 20 coins, OnMayBe only
 * hides the prompt, and OnDontShow marks it rated without a reward.
 */
using UnityEngine;

public class RateUsScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnYes() {
		Application.OpenURL("market://details?id=YOUR_PACKAGE_NAME");
		PreferenceManager.HasRatedUs = true ;
		PreferenceManager.incrementPlayerCoins(20);
		this.gameObject.SetActive (false);
	}

	public void OnMayBe() {
		this.gameObject.SetActive (false);
	}

	public void OnDontShow() {
		PreferenceManager.HasRatedUs = true;
		Destroy (this.gameObject);
	}
}
