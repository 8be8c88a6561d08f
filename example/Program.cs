using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The start: loads the scene of a game mode (Training, ClockShowDown, SuddenDeath, SkillShots) or
/// "online", then runs it on typed lines: press X Y, move X Y, release X Y (screen pixels, y up),
/// click X Y (GUI, y down), wait SECONDS. After each line it prints the ball's position and velocity.
/// </summary>
public static class Program
{
	/// <summary>Frames a move is spread over.</summary>
	public const int MoveFrames = 10;
	static Vector3 mMouse;
	static bool mHeld;

	public static int Main(string[] args)
	{
		string mode = args.Length > 0 ? args[0] : "Training";
		if (mode == "online")
		{
			GameScene.LoadOnline();
		}
		else
		{
			GameScene.Load((GameManager.GameMode)Enum.Parse(typeof(GameManager.GameMode), mode));
			// The menu's play button.
			EventManager.RaiseGameStart();
		}
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			if (!Do(line))
			{
				Console.Error.WriteLine("unknown: " + line);
				return 1;
			}
			InputManager input = InputManager.GetInstance();
			if (input != null && input.GetRefOfBall() != null)
			{
				GameObject ball = input.GetRefOfBall();
				Console.WriteLine("> " + line.Trim() + ": ball " + ball.transform.position + " velocity " + ball.rigidbody.velocity);
			}
		}
		return 0;
	}

	/// <summary>Runs one typed line in the loaded scene; false when it is not a command.</summary>
	public static bool Do(string line)
	{
		string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#"))
			return true;
		float a = words.Length > 1 ? float.Parse(words[1], CultureInfo.InvariantCulture) : 0;
		float b = words.Length > 2 ? float.Parse(words[2], CultureInfo.InvariantCulture) : 0;
		switch (words[0])
		{
			case "press":
			case "release":
				mHeld = words[0] == "press";
				mMouse = new Vector3(a, b, 0);
				EngineHost.SetMouse(a, b, mHeld);
				EngineHost.Frame();
				return true;
			case "move":
				Vector3 from = mMouse;
				mMouse = new Vector3(a, b, 0);
				for (int i = 1; i <= MoveFrames; i++)
				{
					Vector3 at = Vector3.Lerp(from, mMouse, (float)i / MoveFrames);
					EngineHost.SetMouse(at.x, at.y, mHeld);
					EngineHost.Frame();
				}
				return true;
			case "click":
				EngineHost.Click(a, b);
				EngineHost.Frame();
				return true;
			case "wait":
				EngineHost.Run(a);
				return true;
		}
		return false;
	}
}
