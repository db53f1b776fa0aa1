// Stand-in for the FingerGestures touch plug-in: the swipe direction type the game names.
public static class FingerGestures
{
	public enum SwipeDirection { }
}
