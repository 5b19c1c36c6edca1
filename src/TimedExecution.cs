/// <summary>
/// Alternates two callbacks; the interval is in milliseconds, the frame delta in seconds.
/// </summary>
public class TimedExecution
{
	private float elapsed;
	private bool isOn;

	public void ToggleEvery(float interval, float deltaTime, System.Action on, System.Action off)
	{
		elapsed += deltaTime * 1000f;
		if(elapsed < interval)
			return;
		elapsed -= interval;
		isOn = !isOn;
		if(isOn)
			on();
		else
			off();
	}
}
