// Stand-in for the FingerGestures drag recognizer: while the finger is down, raises OnGesture every
// frame with how far the finger moved since the last frame, in pixels.
using System;
using UnityEngine;

public class DragGesture
{
	public Vector2 DeltaMove;
}

public class DragRecognizer : MonoBehaviour
{
	public event Action<DragGesture> OnGesture;

	bool down;
	Vector3 last;

	void Update()
	{
		if (!Input.GetMouseButton(0))
		{
			down = false;
			return;
		}
		Vector3 pos = Input.mousePosition;
		DragGesture gesture = new DragGesture();
		gesture.DeltaMove = down ? pos - last : Vector3.zero;
		down = true;
		last = pos;
		if (OnGesture != null)
			OnGesture(gesture);
	}
}
