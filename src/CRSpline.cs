using UnityEngine;
using System.Collections.Generic;

public class CRSpline
{
	public CRSpline(Vector3[] pts) { throw new System.NotImplementedException(); }
	public Vector3 Interp(float t) { throw new System.NotImplementedException(); }
	public Vector3 Velocity(float t) { throw new System.NotImplementedException(); }
}
