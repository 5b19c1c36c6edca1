// Unity engine stand-in: colliders, Rigidbody and trigger detection (axis-aligned boxes; when two
// begin to overlap, OnTriggerEnter goes to each side's GameObject and up its parents).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		bool _enabled = true;
		public bool isTrigger;
		public bool enabled { get { return _enabled; } set { _enabled = value; } }
		internal override void CopyState(Component source) { _enabled = ((Collider)source)._enabled; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public class MeshCollider : Collider
	{
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
	}

	public struct Bounds
	{
	}

	internal static class Triggers
	{
		internal static HashSet<long> touching = new HashSet<long>();

		// Run by PlayerLoop.Step after the Updates.
		internal static void Step()
		{
			// Only BoxColliders take part and isTrigger is never read: any overlap involving a
			// Rigidbody raises OnTriggerEnter, and boxes stay axis-aligned. Unity instead needs a
			// trigger collider on one side and rotates boxes with their Transform.
			List<BoxCollider> cols = new List<BoxCollider>();
			foreach (GameObject g in PlayerLoop.objects)
				if (!g.destroyed && g.activeInHierarchy)
					foreach (Component c in g.components)
						if (c is BoxCollider && ((BoxCollider)c).enabled && !c.destroyed)
							cols.Add((BoxCollider)c);
			int n = cols.Count;
			Vector3[] min = new Vector3[n], max = new Vector3[n];
			Rigidbody[] body = new Rigidbody[n];
			for (int i = 0; i < n; i++)
			{
				Transform t = cols[i].transform;
				Vector3 c = t.TransformPoint(cols[i].center), s = Vector3.Scale(cols[i].size, t.lossyScale) / 2;
				s = new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z));
				min[i] = c - s;
				max[i] = c + s;
				for (Transform p = t; !(p is null) && body[i] is null; p = p.parentT)
					body[i] = p.gameObject.GetComponent<Rigidbody>();
			}
			HashSet<long> now = new HashSet<long>();
			List<int[]> begun = new List<int[]>();
			for (int i = 0; i < n; i++)
			{
				if (body[i] is null)
					continue;
				for (int j = 0; j < n; j++)
				{
					if (j == i || ReferenceEquals(body[i], body[j]) || !(body[j] is null) && j < i)
						continue;
					if (min[i].x >= max[j].x || min[j].x >= max[i].x || min[i].y >= max[j].y || min[j].y >= max[i].y || min[i].z >= max[j].z || min[j].z >= max[i].z)
						continue;
					int a = cols[i].id, b = cols[j].id;
					long key = a < b ? (long)a << 32 | (uint)b : (long)b << 32 | (uint)a;
					if (now.Add(key) && !touching.Contains(key))
						begun.Add(new int[] { i, j });
				}
			}
			touching = now;
			foreach (int[] pair in begun)
			{
				SendUp(cols[pair[0]], cols[pair[1]]);
				SendUp(cols[pair[1]], cols[pair[0]]);
			}
		}

		static void SendUp(Collider self, Collider other)
		{
			if (self.destroyed || other.destroyed)
				return;
			for (Transform p = self.transform; !(p is null); p = p.parentT)
				p.gameObject.Send("OnTriggerEnter", other);
		}
	}
}
