// Stand-in for the 2D Toolkit (tk2d) camera: a behaviour beside the HUD's Camera; the game only
// toggles it and reaches that camera through it.
using UnityEngine;

public class tk2dCamera : Behaviour
{
}
