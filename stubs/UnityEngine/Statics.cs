// Stand-in for the Unity engine: the static services (Time, Input, Screen, Application, GUI,
// Debug, LayerMask, Random) and the two attributes the scripts use. The host sets their state.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		internal static int mFrame;

		/// <summary>Seconds since the scene was loaded (frameCount * 0.02).</summary>
		public static float time { get { return (float)EngineHost.Now; } }
		public static float deltaTime { get { return EngineHost.FrameTime; } }
		public static float fixedDeltaTime { get { return EngineHost.FrameTime; } }
		public static int frameCount { get { return mFrame; } }
	}

	/// <summary>The mouse as the host set it (EngineHost.SetMouse); only button 0 exists.</summary>
	public static class Input
	{
		internal static Vector3 mMouse;
		internal static bool mHeld, mDown, mUp;

		public static Vector3 mousePosition { get { return mMouse; } }
		public static bool GetMouseButton(int button) { return button == 0 && mHeld; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mUp; }
	}

	public struct Resolution
	{
		public int width { get; set; }
		public int height { get; set; }
	}

	public static class Screen
	{
		static Resolution? mResolution;

		public static int width { get; set; } = 640;
		public static int height { get; set; } = 960;

		/// <summary>Follows width and height unless set.</summary>
		public static Resolution currentResolution
		{
			get { return mResolution ?? new Resolution { width = width, height = height }; }
			set { mResolution = value; }
		}
	}

	public enum RuntimePlatform { OSXEditor = 0, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }

	public static class Application
	{
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.WindowsPlayer;
	}

	public static class GUI
	{
		internal static Vector2? mClick;

		/// <summary>True in the frame of a host click inside position (y down); the click is used up.</summary>
		public static bool Button(Rect position, string text)
		{
			if (mClick == null || !position.Contains(mClick.Value)) return false;
			mClick = null;
			return true;
		}
	}

	public static class Debug
	{
		/// <summary>One line on stdout.</summary>
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public struct LayerMask
	{
		internal static readonly Dictionary<string, int> mLayers = new Dictionary<string, int> { { "Default", 0 } };

		/// <summary>-1 for a name the host did not add.</summary>
		public static int NameToLayer(string layerName)
		{
			int layer;
			return mLayers.TryGetValue(layerName, out layer) ? layer : -1;
		}
	}

	public static class Random
	{
		static int mSeed = Environment.TickCount;
		static System.Random mRandom = new System.Random(mSeed);

		/// <summary>Setting it reseeds.</summary>
		public static int seed { get { return mSeed; } set { mSeed = value; mRandom = new System.Random(value); } }

		/// <summary>max excluded.</summary>
		public static int Range(int min, int max) { return max > min ? mRandom.Next(min, max) : min; }

		public static float Range(float min, float max) { return min + (float)mRandom.NextDouble() * (max - min); }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		internal readonly Type mType;

		public RequireComponent(Type requiredComponent) { mType = requiredComponent; }
	}
}
