// Stand-in for the Unity engine: GameObject (scene membership, active state, components, lookup).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> mComponents = new List<Component>();
		internal bool mActive = true;
		internal bool mPrefab;
		readonly Transform mTransform;

		public GameObject() : this("New Game Object") { }

		/// <summary>A new object in the scene (out of it when parented under a prefab).</summary>
		public GameObject(string name)
		{
			this.name = name;
			tag = "Untagged";
			EngineHost.mObjects.Add(this);
			mTransform = (Transform)Attach(typeof(Transform));
		}

		public string tag { get; set; }
		public int layer { get; set; }
		public Transform transform { get { return mTransform; } }
		public bool activeSelf { get { return mActive; } }
		public bool activeInHierarchy { get { return mActive && (mTransform.parent == null || mTransform.parent.gameObject.activeInHierarchy); } }

		/// <summary>Membership is the root's: out of the scene under a prefab root.</summary>
		internal bool InScene
		{
			get
			{
				Transform t = mTransform;
				while (t.parent != null) t = t.parent;
				return !t.gameObject.mPrefab;
			}
		}

		public void SetActive(bool value)
		{
			if (value == mActive) return;
			bool was = activeInHierarchy;
			mActive = value;
			if (was != activeInHierarchy) EngineHost.Activate(this, !was);
		}

		/// <summary>The first active scene object with that name, or null.</summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in EngineHost.mObjects)
				if (go.name == name && go.activeInHierarchy && go.InScene) return go;
			return null;
		}

		/// <summary>Adds what [RequireComponent] names first; Awake/OnEnable at once in the scene (held while loading).</summary>
		public Component AddComponent(Type componentType)
		{
			foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.mType) == null) AddComponent(r.mType);
			Component c = Attach(componentType);
			EngineHost.Wake(c);
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		internal Component Attach(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.mGameObject = this;
			mComponents.Add(c);
			EngineHost.mComponents.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in mComponents) if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		/// <summary>By class name.</summary>
		public Component GetComponent(string type)
		{
			foreach (Component c in mComponents) if (c.GetType().Name == type) return c;
			return null;
		}

		/// <summary>This object's and its descendants' components of type T, active objects only.</summary>
		public T[] GetComponentsInChildren<T>() where T : Component
		{
			List<T> list = new List<T>();
			Collect(list);
			return list.ToArray();
		}

		void Collect<T>(List<T> list) where T : Component
		{
			if (!activeInHierarchy) return;
			foreach (Component c in mComponents) if (c is T) list.Add((T)c);
			foreach (Transform child in mTransform) child.gameObject.Collect(list);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		// Children first, then this object's components; its coroutines stop.
		internal void DestroyTree()
		{
			foreach (Transform child in mTransform) child.gameObject.DestroyTree();
			mTransform.SetParent(null);
			foreach (Component c in mComponents.ToArray()) EngineHost.Forget(c);
			mComponents.Clear();
			EngineHost.mObjects.Remove(this);
			mDestroyed = true;
		}
	}
}
