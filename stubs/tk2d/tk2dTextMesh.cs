// Stand-in for the 2D Toolkit (tk2d) text mesh: the text shown, redrawn on Commit().
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";

	public void Commit()
	{
	}
}
