using UnityEngine;
using System.Collections;

/// <summary>
/// Helpers shared by the scripts: pause through the time scale, random numbers, sounds and texts.
/// </summary>
public class Methods {

	public static bool isPaused()
	{
		return Time.timeScale == 0f;
	}

	public static void pauseGame()
	{
		Time.timeScale = 0f;
	}

	public static void resumeGame()
	{
		Time.timeScale = 1f;
	}

	/// <summary>
	/// 0 to max - 1.
	/// </summary>
	public static int getRandomNumber(int max)
	{
		return Random.Range(0, max);
	}

	/// <summary>
	/// min to max - 1.
	/// </summary>
	public static int getRandomNumber(int min, int max)
	{
		return Random.Range(min, max);
	}

	public static void playSound(AudioSource sound)
	{
		sound.Play();
	}

	public static void stopSound(AudioSource sound)
	{
		sound.Stop();
	}

	public static void UpdateText(tk2dTextMesh textMesh, string text)
	{
		textMesh.text = text;
		textMesh.Commit();
	}

	/// <summary>
	/// Yielded by a loop so that it waits while the game is paused.
	/// </summary>
	public static Coroutine _sync(MonoBehaviour behaviour)
	{
		return behaviour.StartCoroutine(waitWhilePaused());
	}

	static IEnumerator waitWhilePaused()
	{
		while(isPaused())
			yield return null;
	}
}
