using UnityEngine;
using System.Collections.Generic;

public class PathScript : MonoBehaviour
{
	public List<Transform> path;
	public float splineLenght;
	public float easingTime;
}
