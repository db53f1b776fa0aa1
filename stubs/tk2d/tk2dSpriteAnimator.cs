// Stand-in for the 2D Toolkit (tk2d) sprite animator: Play() starts the clip; nothing is drawn here.
using UnityEngine;

public class tk2dSpriteAnimator : MonoBehaviour
{
	public void Play()
	{
	}
}
