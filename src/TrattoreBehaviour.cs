using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// On the tractor prefab (its collider on a child, as ObstacleBehaviour expects): while the player
/// rides it, an obstacle it runs into gets OnTriggerEnterEx(the tractor's collider).
/// </summary>
public class TrattoreBehaviour : MonoBehaviour
{
	/// <summary>
	/// How far the rider is raised above the lane.
	/// </summary>
	public float seatHeight = 1f;
	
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
