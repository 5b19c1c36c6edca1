/// <summary>
/// One recognised gesture, carrying only its type, from GesturesTracker.
/// </summary>
public class GestureSample
{
	public GestureType GestureType;
}
