// Stand-in for the Unity engine: Physics. Raycasts against BoxColliders only; gravity is read by
// the rigidbody step.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		/// <summary>Nearest enabled BoxCollider on an active scene object that the ray enters within distance.
		/// A ray starting inside a box does not hit it (as Unity).</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance = Mathf.Infinity)
		{
			hitInfo = new RaycastHit();
			float best = distance;
			bool found = false;
			foreach (BoxCollider box in EngineHost.SceneComponents<BoxCollider>())
			{
				if (!box.enabled || !box.gameObject.activeInHierarchy) continue;
				float t;
				if (HitBox(box, ray, out t) && t <= best)
				{
					best = t; found = true;
					hitInfo = new RaycastHit { collider = box, point = ray.GetPoint(t), distance = t };
				}
			}
			return found;
		}

		// Ray in the box's local space (world -> each transform's local, root first), then a slab test.
		static bool HitBox(BoxCollider box, Ray ray, out float t)
		{
			t = 0f;
			var chain = new List<Transform>();
			for (Transform tr = box.transform; tr != null; tr = tr.parent) chain.Add(tr);
			Vector3 o = ray.origin, d = ray.direction;
			for (int i = chain.Count - 1; i >= 0; i--)
			{
				Transform tr = chain[i];
				Vector3 s = tr.localScale;
				if (s.x == 0f || s.y == 0f || s.z == 0f) return false;
				Quaternion inv = Quaternion.Inverse(tr.localRotation);
				o = inv * (o - tr.localPosition); d = inv * d;
				o = new Vector3(o.x / s.x, o.y / s.y, o.z / s.z); d = new Vector3(d.x / s.x, d.y / s.y, d.z / s.z);
			}
			Vector3 min = box.center - box.size * 0.5f, max = box.center + box.size * 0.5f;
			float tNear = float.NegativeInfinity, tFar = float.PositiveInfinity;
			for (int a = 0; a < 3; a++)
			{
				float oa = a == 0 ? o.x : a == 1 ? o.y : o.z, da = a == 0 ? d.x : a == 1 ? d.y : d.z;
				float lo = a == 0 ? min.x : a == 1 ? min.y : min.z, hi = a == 0 ? max.x : a == 1 ? max.y : max.z;
				if (Math.Abs(da) < 1e-12f) { if (oa < lo || oa > hi) return false; continue; }
				float t1 = (lo - oa) / da, t2 = (hi - oa) / da;
				if (t1 > t2) { float k = t1; t1 = t2; t2 = k; }
				tNear = Math.Max(tNear, t1); tFar = Math.Min(tFar, t2);
				if (tNear > tFar) return false;
			}
			t = tNear;
			return tNear >= 0f;
		}
	}
}
