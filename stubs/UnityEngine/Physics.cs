// Stand-in for the Unity engine: Physics. Raycasts against BoxColliders only; gravity is read by
// the rigidbody step.
using System;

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
				if (!box.enabled) continue;
				float t;
				if (HitBox(box, ray, out t) && t <= best)
				{
					best = t; found = true;
					hitInfo = new RaycastHit { collider = box, point = ray.GetPoint(t), distance = t };
				}
			}
			return found;
		}

		// Ray in the box's local space (two points through InverseTransformPoint), then a slab test.
		static bool HitBox(BoxCollider box, Ray ray, out float t)
		{
			t = 0f;
			Vector3 s = box.transform.LossyScale;
			if (s.x == 0f || s.y == 0f || s.z == 0f) return false;
			Vector3 o = box.transform.InverseTransformPoint(ray.origin);
			Vector3 d = box.transform.InverseTransformPoint(ray.origin + ray.direction) - o;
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
