/// <summary>
/// Gestures GesturesTracker can report; downward strokes produce none.
/// </summary>
public enum GestureType
{
	Tap,
	SwipeLeft,
	SwipeRight,
	SwipeUp,
}
