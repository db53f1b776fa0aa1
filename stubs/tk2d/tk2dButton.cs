// Stand-in for the 2D Toolkit (tk2d) button: a tap on its object sends the message the scene names
// to the target object, when the object is active and its collider enabled.
using UnityEngine;

public class tk2dButton : MonoBehaviour
{
	public GameObject targetObject;
	public string messageName;

	// Stand-in only: the host's tap on this button. True when the message was sent.
	public bool Tap()
	{
		Collider c = collider;
		if (!gameObject.activeInHierarchy || c == null || !c.enabled)
			return false;
		targetObject.SendMessage(messageName);
		return true;
	}
}
