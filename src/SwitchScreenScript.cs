using UnityEngine;

public class SwitchScreenScript : MonoBehaviour
{
	
	// Use this for initialization
	void Start ()
	{
		// Scene state becomes LOADING before the first gameplay level is loaded by name.
		Constants.Current_Scene = Constants.Android_Scene.LOADING;
		Application.LoadLevel ("Zombies Driving 01");
	}
	
	/// Update is called once per frame
	void Update ()
	{
	
	}
}
