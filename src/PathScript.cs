using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A lane of a chunk: its control points, the length of the spline through them and the chunk's
/// speed multiplier for the lane.
/// </summary>
public class PathScript : MonoBehaviour
{
	public List<Transform> path;
	public float splineLenght;
	public float easingTime = 1f;
	
	/// <summary>
	/// The length is measured once on the new instance; moving or turning the chunk keeps it.
	/// </summary>
	void Awake()
	{
		if (path == null || path.Count < 2)
			return;
		Vector3[] points = new Vector3[path.Count];
		for (int i = 0; i < points.Length; i++)
			points[i] = path[i].position;
		CRSpline spline = new CRSpline(points);
		int steps = 20 * points.Length;
		splineLenght = 0;
		for (int i = 1; i <= steps; i++)
			splineLenght += (spline.Interp((float)i / steps) - spline.Interp((float)(i - 1) / steps)).magnitude;
	}
}
