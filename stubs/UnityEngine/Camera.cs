// Stand-in for the Unity engine: Camera. No rendering; only the projection between screen
// pixels (origin bottom-left, the whole Screen) and the world, from the transform's position and
// rotation (the camera looks along its +z).
using System;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		/// <summary>Vertical field of view in degrees.</summary>
		public float fieldOfView = 60f;
		public bool orthographic;
		/// <summary>Half the view height in world units (orthographic).</summary>
		public float orthographicSize = 5f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;

		public float aspect { get { return (float)Screen.width / Screen.height; } }

		/// <summary>First enabled camera on an active scene object tagged "MainCamera", else null.</summary>
		public static Camera main
		{
			get
			{
				foreach (Camera c in EngineHost.SceneComponents<Camera>())
					if (c.enabled && c.gameObject.tag == "MainCamera") return c;
				return null;
			}
		}

		// Half extents of the view at depth z (camera space).
		Vector2 HalfSize(float z)
		{
			float h = orthographic ? orthographicSize : z * (float)Math.Tan(fieldOfView * Math.PI / 360.0);
			return new Vector2(h * aspect, h);
		}

		/// <summary>position.z is the depth along the camera's forward.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector2 half = HalfSize(position.z);
			Vector3 local = new Vector3((2f * position.x / Screen.width - 1f) * half.x, (2f * position.y / Screen.height - 1f) * half.y, position.z);
			return transform.position + transform.rotation * local;
		}

		/// <summary>Screen pixels; z is the depth along the camera's forward.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			Vector2 half = HalfSize(local.z);
			return new Vector3((local.x / half.x + 1f) * 0.5f * Screen.width, (local.y / half.y + 1f) * 0.5f * Screen.height, local.z);
		}

		/// <summary>From the near plane under the screen point, away from the camera.</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 near = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
			return new Ray(near, orthographic ? transform.rotation * Vector3.forward : near - transform.position);
		}
	}
}
