using UnityEngine;

/// <summary>
/// On the tractor prefab (its collider on a child, as ObstacleBehaviour expects): while the player
/// rides it, an obstacle it runs into gets OnTriggerEnterEx(the tractor's collider); it blinks as its
/// life ends.
/// </summary>
public class TrattoreBehaviour : MonoBehaviour
{
	/// <summary>
	/// How far the rider is raised above the lane.
	/// </summary>
	public float seatHeight = 1f;
	
	/// <summary>
	/// Blinks (shown and hidden every 0.2 s) while the lane controller says its life is ending.
	/// </summary>
	void Update()
	{
		LaneController lc = GamePlayManager.gameLaneController;
		bool shown = lc == null || !lc.isFuckingBlinking || Time.time % 0.4f < 0.2f;
		foreach (Renderer r in GetComponentsInChildren<Renderer>())
			r.enabled = shown;
	}
	
	void OnTriggerEnter(Collider other)
	{
		if (GamePlayManager.playerClass == null || transform.parent != GamePlayManager.playerClass.transform)
			return;
		for (Transform t = other.transform; t != null; t = t.parent)
		{
			if (t.GetComponent<ObstacleBehaviour>() != null)
			{
				t.gameObject.SendMessage("OnTriggerEnterEx", GetComponentInChildren<Collider>(), SendMessageOptions.DontRequireReceiver);
				return;
			}
		}
	}
}
