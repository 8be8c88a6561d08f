// Stand-in for the Unity engine: the built-in components the scripts touch (state only; the
// rigidbody step is in EngineHost.Frame, raycasts in Physics; nothing is drawn).
namespace UnityEngine
{
	/// <summary>Moved by the frame's rigidbody step: gravity when useGravity, then velocity, unless kinematic.</summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public bool useGravity { get; set; } = true;
		public bool isKinematic { get; set; }
		public float maxAngularVelocity { get; set; } = 7f;
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	/// <summary>A box (center, size) in its transform's space, for Physics.Raycast.</summary>
	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
	}

	public class Renderer : Component
	{
		Material mMaterial;
		bool mOwnMaterial;

		public bool enabled { get; set; } = true;
		public Material sharedMaterial { get { return mMaterial; } set { mMaterial = value; mOwnMaterial = false; } }

		/// <summary>This renderer's own copy of the shared material, made on first access (a blank one if none).</summary>
		public Material material
		{
			get
			{
				if (!mOwnMaterial) { mMaterial = mMaterial == null ? new Material() : new Material(mMaterial); mOwnMaterial = true; }
				return mMaterial;
			}
			set { sharedMaterial = value; }
		}

		internal override void OnEngineClone() { mOwnMaterial = false; }
	}

	public class MeshRenderer : Renderer { }

	public class TrailRenderer : Renderer { }

	public class ParticleSystem : Component
	{
		/// <summary>Seconds the system stays alive after it came on (host-set).</summary>
		public float duration = 5f;
		float mStartTime = Time.time;

		/// <summary>True until duration seconds after it was created or enabled (children too when asked).</summary>
		public bool IsAlive(bool withChildren)
		{
			if (Time.time - mStartTime < duration - 1e-5f) return true;
			if (withChildren)
				foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>())
					if (!ReferenceEquals(p, this) && p.IsAlive(false)) return true;
			return false;
		}

		internal override void OnEngineEnable() { mStartTime = Time.time; }
	}

	public class GUIText : Behaviour
	{
		public string text { get; set; } = string.Empty;
		public int fontSize { get; set; }
	}

	public class GUITexture : Behaviour
	{
		public Texture texture { get; set; }
	}

	public class TextMesh : Component
	{
		public string text { get; set; } = string.Empty;
	}
}
