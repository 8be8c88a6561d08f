// Stand-in for the Unity engine: Component, Behaviour, MonoBehaviour (coroutines) and the yield
// instructions the coroutine scheduler in EngineHost understands.
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject mGameObject;
		internal bool mLive;	// OnEnable sent and not disabled since

		public GameObject gameObject { get { return mGameObject; } }
		public Transform transform { get { return mGameObject.transform; } }
		public override string name { get { return mGameObject.name; } set { mGameObject.name = value; } }
		public string tag { get { return mGameObject.tag; } set { mGameObject.tag = value; } }

		public T GetComponent<T>() where T : Component { return mGameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return mGameObject.GetComponent(type); }
		public Component GetComponent(string type) { return mGameObject.GetComponent(type); }
		public T[] GetComponentsInChildren<T>() where T : Component { return mGameObject.GetComponentsInChildren<T>(); }

		public Renderer renderer { get { return mGameObject.renderer; } }
		public Rigidbody rigidbody { get { return mGameObject.rigidbody; } }
		public Camera camera { get { return mGameObject.camera; } }
		public GUITexture guiTexture { get { return mGameObject.guiTexture; } }
		public ParticleSystem particleSystem { get { return mGameObject.particleSystem; } }

		/// <summary>An engine component came on in the scene (created, activated).</summary>
		internal virtual void OnEngineEnable() { }

		/// <summary>An engine component was just cloned field by field.</summary>
		internal virtual void OnEngineClone() { }
	}

	public class Behaviour : Component
	{
		internal bool mEnabled = true;

		/// <summary>Disabled behaviours get no Start/Update calls; enabling sends OnEnable.</summary>
		public bool enabled
		{
			get { return mEnabled; }
			set
			{
				if (mEnabled == value) return;
				mEnabled = value;
				if (value) EngineHost.Wake(this);
				else mLive = false;
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool mAwoken, mStarted;

		/// <summary>Runs to the first yield at once.</summary>
		public Coroutine StartCoroutine(IEnumerator routine) { return EngineHost.StartRoutine(this, routine, null); }

		/// <summary>By method name, so that StopCoroutine(name) can stop it.</summary>
		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = EngineHost.FindMethod(GetType(), methodName);
			if (m == null) { Debug.Log("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			return EngineHost.StartRoutine(this, (IEnumerator)m.Invoke(this, null), methodName);
		}

		public void StopCoroutine(string methodName) { EngineHost.StopRoutines(this, methodName); }

		public void StopAllCoroutines() { EngineHost.StopRoutines(this, null); }

		public static void print(object message) { Debug.Log(message); }
	}

	public class YieldInstruction { }

	/// <summary>A running coroutine; yield it to wait until it ends.</summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour mOwner;
		internal IEnumerator mRoutine;
		internal string mName;
		internal object mWait;
		internal int mFrame;
		internal double mDue;
		internal bool mDone;
		internal Coroutine mWaiter;

		internal Coroutine() { }
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float mSeconds;

		public WaitForSeconds(float seconds) { mSeconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }
}
