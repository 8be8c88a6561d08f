// Stand-in for the Unity engine: the player loop, driven by the host one frame at a time
// (scene loading, script messages, coroutines, rigidbody motion, mouse and GUI input, destroys).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>The host's side of the engine: builds scenes, makes prefabs, feeds input and runs frames.</summary>
	public static class EngineHost
	{
		/// <summary>Length of a frame and of the fixed step, in seconds.</summary>
		public const float FrameTime = 0.02f;

		const int Awake = 0, OnEnable = 1, Start = 2, FixedUpdate = 3, Update = 4, LateUpdate = 5, OnGUI = 6, OnDestroy = 7;
		static readonly string[] mMessages = { "Awake", "OnEnable", "Start", "FixedUpdate", "Update", "LateUpdate", "OnGUI", "OnDestroy" };
		static readonly Dictionary<Type, MethodInfo[]> mMethods = new Dictionary<Type, MethodInfo[]>();

		internal static readonly List<GameObject> mObjects = new List<GameObject>();
		internal static readonly List<Component> mComponents = new List<Component>();
		static readonly List<Coroutine> mRoutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, double>> mDestroys = new List<KeyValuePair<Object, double>>();
		static List<Component> mLoading;	// components made while a scene is built (null otherwise)
		static Vector3 mNextMouse;
		static bool mNextHeld;
		static Vector2? mNextClick;

		/// <summary>Destroys every object of the old scene, resets time, input and GUI click, then runs build.
		/// Awake (all) and OnEnable (all) of what build made come after build returns.</summary>
		public static void LoadScene(Action build)
		{
			foreach (GameObject go in mObjects.ToArray())
				if (!go.mDestroyed && go.transform.parent == null && go.InScene) go.DestroyTree();
			foreach (Coroutine c in mRoutines) c.mDone = true;
			mRoutines.Clear();
			mDestroys.Clear();
			Time.mFrame = 0;
			Input.mMouse = mNextMouse = Vector3.zero;
			Input.mHeld = Input.mDown = Input.mUp = mNextHeld = false;
			GUI.mClick = mNextClick = null;
			List<Component> made = mLoading = new List<Component>();
			try { build(); }
			finally { mLoading = null; }
			foreach (Component c in made)
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && !b.mAwoken && Ready(b)) { b.mAwoken = true; Send(b, Awake); }
			}
			foreach (Component c in made)
				if (Ready(c) && IsOn(c) && (!(c is MonoBehaviour) || ((MonoBehaviour)c).mAwoken)) Enable(c);
		}

		/// <summary>A root kept out of the scene (not updated, not found, no messages); children parented
		/// to it are out of the scene too. Parent children before adding their scripts.</summary>
		public static GameObject Prefab(string name)
		{
			GameObject go = new GameObject(name);
			go.mPrefab = true;
			return go;
		}

		/// <summary>One frame: time, mouse edges, Start, FixedUpdate, rigidbodies, Update, coroutines,
		/// LateUpdate, OnGUI, end-of-frame coroutines, destroys.</summary>
		public static void Frame()
		{
			Time.mFrame++;
			Input.mDown = mNextHeld && !Input.mHeld;
			Input.mUp = !mNextHeld && Input.mHeld;
			Input.mHeld = mNextHeld;
			Input.mMouse = mNextMouse;
			GUI.mClick = mNextClick;
			mNextClick = null;
			for (bool again = true; again; )
			{
				again = false;
				foreach (Component c in mComponents.ToArray())
				{
					MonoBehaviour b = c as MonoBehaviour;
					if (b != null && !b.mStarted && b.mAwoken && b.enabled && Ready(b)) { b.mStarted = true; Send(b, Start); again = true; }
				}
			}
			Broadcast(FixedUpdate);
			foreach (Component c in mComponents.ToArray())
			{
				Rigidbody r = c as Rigidbody;
				if (r == null || r.isKinematic || !Ready(r)) continue;
				if (r.useGravity) r.velocity += Physics.gravity * FrameTime;
				r.transform.position += r.velocity * FrameTime;
			}
			Broadcast(Update);
			RunRoutines(false);
			Broadcast(LateUpdate);
			Broadcast(OnGUI);
			RunRoutines(true);
			List<KeyValuePair<Object, double>> due = mDestroys.FindAll(d => Now >= d.Value - 1e-5);
			mDestroys.RemoveAll(d => Now >= d.Value - 1e-5);
			foreach (KeyValuePair<Object, double> d in due) Object.DestroyNow(d.Key);
			GUI.mClick = null;
		}

		/// <summary>Frame() round(seconds / FrameTime) times.</summary>
		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--) Frame();
		}

		/// <summary>Mouse state from the next frame on (screen pixels, y up, like Input.mousePosition).</summary>
		public static void SetMouse(float x, float y, bool held)
		{
			mNextMouse = new Vector3(x, y, 0f);
			mNextHeld = held;
		}

		/// <summary>A GUI click in the next frame (GUI coordinates, y down).</summary>
		public static void Click(float x, float y) { mNextClick = new Vector2(x, y); }

		/// <summary>Names a layer for LayerMask.NameToLayer.</summary>
		public static void AddLayer(string name, int layer) { LayerMask.mLayers[name] = layer; }

		/// <summary>Components of type T on active scene objects, oldest first.</summary>
		internal static List<T> SceneComponents<T>() where T : Component
		{
			List<T> list = new List<T>();
			foreach (Component c in mComponents)
				if (c is T && Ready(c)) list.Add((T)c);
			return list;
		}

		internal static double Now { get { return Time.mFrame * 0.02; } }

		static bool Ready(Component c) { return !c.mDestroyed && c.gameObject.activeInHierarchy && c.gameObject.InScene; }

		static bool IsOn(Component c) { Behaviour b = c as Behaviour; return b == null || b.enabled; }

		static void Enable(Component c)
		{
			if (c.mLive) return;
			c.mLive = true;
			if (c is MonoBehaviour) Send((MonoBehaviour)c, OnEnable);
			else c.OnEngineEnable();
		}

		/// <summary>Brings a new, enabled or activated component up to date: Awake once, then OnEnable
		/// (held back while loading; nothing out of the scene or on an inactive object).</summary>
		internal static void Wake(Component c)
		{
			if (mLoading != null) { if (!mLoading.Contains(c)) mLoading.Add(c); return; }
			if (!Ready(c)) return;
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null && !b.mAwoken) { b.mAwoken = true; Send(b, Awake); }
			if (Ready(c) && IsOn(c)) Enable(c);
		}

		/// <summary>An object's active state in the hierarchy changed: wake its tree, or stop its scripts' coroutines.</summary>
		internal static void Activate(GameObject go, bool on)
		{
			if (on && !go.activeInHierarchy) return;
			foreach (Component c in go.mComponents.ToArray())
			{
				if (on) Wake(c);
				else { c.mLive = false; if (c is MonoBehaviour) StopRoutines((MonoBehaviour)c, null); }
			}
			foreach (Transform child in go.transform) Activate(child.gameObject, on);
		}

		/// <summary>Drops a component from the loop (destroyed); a script that woke gets OnDestroy.</summary>
		internal static void Forget(Component c)
		{
			mComponents.Remove(c);
			if (c is MonoBehaviour && ((MonoBehaviour)c).mAwoken) Send((MonoBehaviour)c, OnDestroy);
			c.mDestroyed = true;
			c.mLive = false;
			if (c is MonoBehaviour) StopRoutines((MonoBehaviour)c, null);
		}

		internal static void Destroy(Object o, float t)
		{
			mDestroys.Add(new KeyValuePair<Object, double>(o, Now + t));
		}

		static void Broadcast(int message)
		{
			foreach (Component c in mComponents.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && b.mStarted && b.enabled && Ready(b)) Send(b, message);
			}
		}

		static void Send(MonoBehaviour b, int message)
		{
			MethodInfo[] methods;
			if (!mMethods.TryGetValue(b.GetType(), out methods))
			{
				methods = new MethodInfo[mMessages.Length];
				for (int i = 0; i < methods.Length; i++) methods[i] = FindMethod(b.GetType(), mMessages[i]);
				mMethods[b.GetType()] = methods;
			}
			if (methods[message] == null) return;
			try { methods[message].Invoke(b, null); }
			catch (TargetInvocationException e) { LogException(e.InnerException); }
		}

		/// <summary>A parameterless instance method, private ones and those of base scripts too.</summary>
		internal static MethodInfo FindMethod(Type type, string name)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
				if (m != null) return m;
			}
			return null;
		}

		/// <summary>As Unity: a script's exception is logged and the loop goes on.</summary>
		static void LogException(Exception e) { Console.Error.WriteLine(e); }

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.Log("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine();
			c.mOwner = owner;
			c.mRoutine = routine;
			c.mName = name;
			mRoutines.Add(c);
			Step(c);
			return c;
		}

		internal static void StopRoutines(MonoBehaviour owner, string name)
		{
			foreach (Coroutine c in mRoutines.ToArray())
				if (ReferenceEquals(c.mOwner, owner) && (name == null || c.mName == name)) { c.mDone = true; mRoutines.Remove(c); }
		}

		// Runs a coroutine to its next yield and records what it waits on.
		static void Step(Coroutine c)
		{
			while (true)
			{
				bool more = false;
				try { more = c.mRoutine.MoveNext(); }
				catch (Exception e) { LogException(e); }
				if (c.mDone) return;
				if (!more)
				{
					c.mDone = true;
					mRoutines.Remove(c);
					Coroutine waiter = c.mWaiter;
					if (waiter != null && !waiter.mDone && ReferenceEquals(waiter.mWait, c)) { waiter.mWait = null; Step(waiter); }
					return;
				}
				object y = c.mRoutine.Current;
				if (y is IEnumerator) y = StartRoutine(c.mOwner, (IEnumerator)y, null);
				Coroutine child = y as Coroutine;
				if (child != null)
				{
					if (child.mDone) continue;
					child.mWaiter = c;
				}
				WaitForSeconds seconds = y as WaitForSeconds;
				if (seconds != null) c.mDue = Now + seconds.mSeconds;
				c.mWait = y;
				c.mFrame = Time.mFrame;
				return;
			}
		}

		// Resumes the coroutines whose wait is over: the mid-frame pass (null, seconds, WWW, nested)
		// or the end-of-frame pass.
		static void RunRoutines(bool endOfFrame)
		{
			foreach (Coroutine c in mRoutines.ToArray())
			{
				if (c.mDone) continue;
				object w = c.mWait;
				bool ready;
				if (endOfFrame || w is WaitForEndOfFrame) ready = endOfFrame && w is WaitForEndOfFrame;
				else if (w is Coroutine) ready = ((Coroutine)w).mDone;
				else if (c.mFrame >= Time.mFrame) ready = false;
				else if (w is WaitForSeconds) ready = Now >= c.mDue - 1e-5;
				else if (w is WWW) { if (!((WWW)w).isDone) ((WWW)w).Wait(); ready = true; }
				else ready = true;
				if (ready) { c.mWait = null; Step(c); }
			}
		}
	}
}
