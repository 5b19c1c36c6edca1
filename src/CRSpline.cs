using UnityEngine;

/// <summary>
/// Catmull-Rom spline through the given points (first and last duplicated as end controls), so it
/// passes through every point from t = 0 (first) to t = 1 (last).
/// </summary>
public class CRSpline
{
	private Vector3[] pts;
	
	public CRSpline(Vector3[] _pts)
	{
		pts = new Vector3[_pts.Length + 2];
		System.Array.Copy(_pts, 0, pts, 1, _pts.Length);
		pts[0] = _pts[0];
		pts[pts.Length - 1] = _pts[_pts.Length - 1];
	}
	
	/// <summary>
	/// Picks the section holding t, sets u to the position in it and returns the section count.
	/// </summary>
	private int section(float t, out float u, out Vector3 a, out Vector3 b, out Vector3 c, out Vector3 d)
	{
		int sections = Mathf.Max(pts.Length - 3, 1);
		t = Mathf.Clamp01(t);
		int i = Mathf.Min(Mathf.FloorToInt(t * sections), sections - 1);
		u = t * sections - i;
		a = pts[i];
		b = pts[Mathf.Min(i + 1, pts.Length - 1)];
		c = pts[Mathf.Min(i + 2, pts.Length - 1)];
		d = pts[Mathf.Min(i + 3, pts.Length - 1)];
		return sections;
	}
	
	public Vector3 Interp(float t)
	{
		float u;
		Vector3 a, b, c, d;
		section(t, out u, out a, out b, out c, out d);
		return 0.5f * ((-a + 3f * b - 3f * c + d) * (u * u * u) + (2f * a - 5f * b + 4f * c - d) * (u * u) + (-a + c) * u + 2f * b);
	}
	
	/// <summary>
	/// Derivative of Interp with respect to t.
	/// </summary>
	public Vector3 Velocity(float t)
	{
		float u;
		Vector3 a, b, c, d;
		int sections = section(t, out u, out a, out b, out c, out d);
		return sections * (1.5f * (-a + 3f * b - 3f * c + d) * (u * u) + (2f * a - 5f * b + 4f * c - d) * u + 0.5f * (c - a));
	}
}
