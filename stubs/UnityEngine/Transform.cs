// Unity engine stand-in: Transform, the position/rotation/scale hierarchy of GameObjects
// (local TRS stored, world values composed through the parents like Unity's).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal Vector3 lp;
		internal Quaternion lr = Quaternion.identity;
		internal Vector3 ls = Vector3.one;
		internal Transform parentT;
		internal List<Transform> children = new List<Transform>();

		internal Transform(GameObject owner) { go = owner; }

		public Vector3 localPosition { get { return lp; } set { lp = value; } }
		public Quaternion localRotation { get { return lr; } set { lr = value; } }
		public Vector3 localScale { get { return ls; } set { ls = value; } }
		public Vector3 localEulerAngles { get { return lr.eulerAngles; } set { lr = Quaternion.Euler(value); } }

		public Vector3 position
		{
			get { return parentT is null ? lp : parentT.TransformPoint(lp); }
			set { lp = parentT is null ? value : parentT.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentT is null ? lr : parentT.rotation * lr; }
			set { lr = parentT is null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		/// <summary>
		/// Multiplies the scales axis by axis and ignores rotation, unlike Unity, whose lossy scale
		/// comes from the world matrix and is skewed under a rotated, non-uniformly scaled parent.
		/// </summary>
		public Vector3 lossyScale { get { return parentT is null ? ls : Vector3.Scale(parentT.lossyScale, ls); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Vector3 TransformPoint(Vector3 point)
		{
			Vector3 p = lp + lr * Vector3.Scale(ls, point);
			return parentT is null ? p : parentT.TransformPoint(p);
		}

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			if (!(parentT is null))
				point = parentT.InverseTransformPoint(point);
			Vector3 p = Quaternion.Inverse(lr) * (point - lp);
			return new Vector3(Div(p.x, ls.x), Div(p.y, ls.y), Div(p.z, ls.z));
		}

		static float Div(float a, float b) { return b == 0 ? 0 : a / b; }

		// Unity's parent setter keeps the world position, rotation and (lossy) scale.
		public Transform parent
		{
			get { return parentT; }
			set
			{
				Transform p = value == null ? null : value;
				if (ReferenceEquals(p, parentT))
					return;
				Vector3 wp = position, ws = lossyScale;
				Quaternion wr = rotation;
				if (!(parentT is null))
					parentT.children.Remove(this);
				parentT = null;
				if (!(p is null))
					Attach(p);
				position = wp;
				rotation = wr;
				Vector3 ps = p is null ? Vector3.one : p.lossyScale;
				ls = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
				go.AwakeTree();
			}
		}

		internal void Attach(Transform p)
		{
			parentT = p;
			p.children.Add(this);
		}

		// "a/b" paths through the children, inactive ones included.
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				t = t.children.Find(c => c.go.name == part);
				if (t is null)
					return null;
			}
			return t;
		}

		public Transform FindChild(string name) { return Find(name); }

		// Unity 4's old overload: a world axis through the object's own position, angle in radians.
		public void RotateAround(Vector3 axis, float angle) { rotation = Quaternion.AngleAxis(angle * Mathf.Rad2Deg, axis) * rotation; }

		public void Rotate(float xAngle, float yAngle, float zAngle) { lr = lr * Quaternion.Euler(xAngle, yAngle, zAngle); }
	}
}
