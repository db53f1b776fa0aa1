/*
 * Hands control from an intro helicopter to the player: onComplete activates the player, starts
 * the level's movement and destroys the helicopter. Start calls onComplete at once. HeliReached
 * lifts the helicopter, then after 1.5 seconds tweens the camera down and calls onComplete when
 * that tween ends.
 */
using UnityEngine;
using System.Collections;

public class MoveHeli : MonoBehaviour {

	public GameObject player;
	public GameObject level;
	public GameObject cam;
	float rad;
	float angle = 190;
	float rotationAngle;
	float angleStep;
	float mpX, mpZ;
	public GameObject origin;
	bool onceDone;
	void Start () {
		angleStep = 0.2f;
		onceDone = false;
		onComplete ();
	}

	void HeliReached() {
		LeanTween.moveLocalY (this.gameObject, 20, 0.3f);
		StartCoroutine ("Jump");
	}

	IEnumerator Jump() {
		yield return new WaitForSeconds(1.5f);
		LeanTween.moveLocalY (cam, -15, 3.5f).setOnComplete (onComplete).setEase(LeanTweenType.easeOutBack);
	
	}

	void onComplete() {
		player.gameObject.SetActive (true);
		level.gameObject.GetComponent<LevelSwitchHandler> ().startMovement ();

		Destroy (this.gameObject);

	}

	void LateUpdate() {
	}

}
