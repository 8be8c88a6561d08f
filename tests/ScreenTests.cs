/*
 * xUnit tests that start a game mode with Scene.Play and act on the game's singletons, such as
 * PopUpManager.instance and ParticleEffectManager.instance. They advance time with
 * EngineHost.Frame and EngineHost.Run, or replay scripted touch lines through Scene.Type, and then
 * find objects by name, mostly prefab clones ending in "(Clone)". The tests share static state:
 * the singletons, Random.seed and Screen.width and Screen.height. Power fixes the seed itself, and
 * ScreenSizes puts the screen size back in a finally block, so the tests do not depend on the
 * order they run in.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

/// <summary>Pop-ups, particle effects, the score pop-up, the power bar, instructions, scenery, screen sizes.</summary>
public class ScreenTests
{
	/// <summary>
	/// A scripted swipe that presses at (283, 60), drags through two points and releases at (450,
	/// 440); Scene.Type replays it line by line, and Sparks splits it to stop after the first move.
	/// </summary>
	static readonly string[] Kick = { "press 283 60", "move 283 200", "move 450 440", "release 450 440" };

	/// <summary>
	/// Fails unless Scene.All finds exactly one object with this name, so each call both checks
	/// uniqueness and returns that object.
	/// </summary>
	static GameObject One(string name)
	{
		List<GameObject> all = Scene.All(name);
		Assert.Single(all);
		return all[0];
	}

	/// <summary>
	/// Compares by distance under 1e-3 rather than exactly, so rounding in transform maths doesn't
	/// fail a test; the message prints both vectors with one decimal.
	/// </summary>
	static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.True((expected - actual).magnitude < 1e-3f, expected + " != " + actual);
	}

	/// <summary>Sets the sudden-death power through its own draw.</summary>
	static void Power(SuddenDeath.PowerType power)
	{
		// A fixed seed makes the sequence of draws repeatable; the loop stops after 50 calls to
		// UpdateBall, and the assert then fails the test if the wanted power was never drawn.
		Random.seed = 3;
		for (int i = 0; i < 50 && SuddenDeath.instance.GetPowerType() != power; i++)
			SuddenDeath.instance.UpdateBall();
		Assert.Equal(power, SuddenDeath.instance.GetPowerType());
	}

	[Fact]
	public void PopUps()
	{
		Scene.Play(GameManager.GameMode.Training);
		PopUpManager popUps = PopUpManager.instance;
		ScreenManager power = popUps._powerUpsubScreenManager;
		// names and on are parallel arrays indexed by PopUpType value: entry i is the clone name
		// for (PopUpType)i and the screen manager it must be parented to, so a new PopUpType
		// member needs an entry in both.
		string[] names = { "Awesome", "good", "great", "3", "ScoreIncreaser", "MultiplierIncreaser", "TimeIncreaser", "LevelUp", "RoundUpPopUp", "NotEnoughCoins" };
		ScreenManager[] on = { power, power, power, power, popUps._ScoresubScreenManager, popUps._multiplierScreenManager, popUps._timerScreenManager, power, popUps._roundUpScreenManager, popUps._NotenoughCoins };
		for (int i = 0; i < names.Length; i++)
		{
			popUps.CreatePopUp((PopUpType)i);
			EngineHost.Frame();
			Assert.Same(on[i].transform, One(names[i] + "(Clone)").transform.parent);
		}
		// Each power-up pop-up replaced the one before.
		Assert.Equal(1, power.transform.childCount);
		// Ten pop-ups were made; five of them (indices 0 to 3 and 7) go to the power-up screen,
		// where only the last one is kept, so 5 + 1 = 6 remain.
		Assert.Equal(6, popUps.currentPopUps.Count);
		popUps.HidePopUp();
		// HidePopUp is checked through the layer of each pop-up's first child, not by destroying
		// the pop-ups.
		foreach (GameObject popUp in popUps.currentPopUps)
			Assert.Equal(8, popUp.transform.GetChild(0).gameObject.layer);

		BoxCollider play = GameObject.Find("PlayButton").GetComponent<BoxCollider>(), buy = GameObject.Find("BuyButton").GetComponent<BoxCollider>();
		// One call switches both the play and buy colliders together.
		popUps.EnableInput(false);
		Assert.False(play.enabled || buy.enabled);
		popUps.EnableInput(true);
		Assert.True(play.enabled && buy.enabled);
	}

	[Fact]
	public void UnknownScreen()
	{
		Scene.Play(GameManager.GameMode.Training);
		PopUpManager.instance.CreatePopUp(PopUpType.roundUp);
		GameObject round = One("RoundUpPopUp(Clone)");
		// An unknown name keeps the current screen.
		PopUpManager.instance._roundUpScreenManager.LoadScreen("Nothing");
		EngineHost.Frame();
		// round != null relies on UnityEngine.Object's == treating a destroyed object as null, so
		// this checks that the pop-up survived.
		Assert.True(round != null);
	}

	[Fact]
	public void Particles()
	{
		Scene.Play(GameManager.GameMode.SuddenDeath);
		ParticleEffectManager fx = ParticleEffectManager.instance;
		Vector3 at = new Vector3(1, 2, 3);
		// Every ParticleEffectType is fired once at the same point, including powerUpParticle
		// before any power is set; the counts of two mean that Confetti and Fireworks are each
		// spawned twice over the loop.
		foreach (ParticleEffectType type in Enum.GetValues(typeof(ParticleEffectType)))
			fx.GenerateParticle(type, at);
		Assert.Equal(2, Scene.All("Confetti(Clone)").Count);
		Assert.Equal(2, Scene.All("Fireworks(Clone)").Count);
		Near(at, One("GoalParticle(Clone)").transform.position);
		Near(at, One("WaveParticle(Clone)").transform.position);
		// Pole effects keep the prefab's height and hang on their pole.
		foreach (string side in new[] { "Left", "Right" })
		{
			Transform pole = One("Pole" + side + "Particle(Clone)").transform;
			// x and z come from at, while y is the prefab's: (1, 2, 3) becomes (1, 0, 3).
			Near(new Vector3(1, 0, 3), pole.position);
			Assert.Equal("Pole" + side, pole.parent.name);
		}
		Transform cam = InputManager.GetInstance().GetCameraref().transform;
		// The bar-hit effect ignores at: it sits 5 units along the camera's forward and 2 units up
		// from the camera.
		Near(cam.position + 5 * cam.forward + 2 * Vector3.up, One("BarHittingParticle(Clone)").transform.position);
		// No power yet: no effect; then each power its own, at the stand's height.
		Assert.Empty(Scene.All("PowerUpX2(Clone)"));
		// Power type i − 1 must show the prefab PowerUpXi, so types 1 to 3 map to X2 to X4, and
		// each is placed at y −18.53 whatever at.y is.
		for (int i = 2; i <= 4; i++)
		{
			Power((SuddenDeath.PowerType)(i - 1));
			fx.GenerateParticle(ParticleEffectType.powerUpParticle, at);
			Near(new Vector3(1, -18.53f, 3), One("PowerUpX" + i + "(Clone)").transform.position);
		}
	}

	[Fact]
	public void EffectLifetimes()
	{
		Scene.Play(GameManager.GameMode.SuddenDeath);
		ParticleEffectManager fx = ParticleEffectManager.instance;
		GameObject ball = InputManager.GetInstance().GetRefOfBall();
		// The power-up effect follows the ball and goes with it.
		Power(SuddenDeath.PowerType.x2);
		fx.GenerateParticle(ParticleEffectType.powerUpParticle, Vector3.zero);
		Transform power = One("PowerUpX2(Clone)").transform;
		// The offset is taken before any frame runs; after the ball moves, the effect must keep
		// the same offset, which shows that it follows the ball.
		Vector3 offset = power.position - ball.transform.position;
		EngineHost.Frame();
		ball.transform.position += new Vector3(1, 2, 3);
		EngineHost.Frame();
		Near(ball.transform.position + offset, power.position);
		Object.Destroy(ball);
		// A destroyed object only goes at the end of a frame, so a short run is needed before it
		// compares equal to null.
		EngineHost.Run(0.04f);
		Assert.True(power == null);

		// Particles go when their 1 s system stops (checked every 0.5 s), unless OnlyDeactivate;
		// the bar-hit effect fades out over its time (1 s) and goes then.
		fx.waveParticle.GetComponent<CFX_AutoDestructShuriken>().OnlyDeactivate = true;
		fx.GenerateParticle(ParticleEffectType.Goal, Vector3.zero);
		fx.GenerateParticle(ParticleEffectType.waveParticle, Vector3.zero);
		fx.GenerateParticle(ParticleEffectType.barHittingEffect, Vector3.zero);
		GameObject goal = One("GoalParticle(Clone)"), wave = One("WaveParticle(Clone)"), bar = One("BarHittingParticle(Clone)");
		EngineHost.Frame();
		// The alphas fit a linear fade over 1 s with 0.02 s frames: 1 − 0.02 = 0.98 after one
		// frame, then 1 − 0.92 = 0.08 after 0.9 s more.
		Assert.Equal(0.98f, bar.renderer.material.color.a, 3);
		EngineHost.Run(0.9f);
		Assert.True(goal != null && bar != null);
		Assert.Equal(0.08f, bar.renderer.material.color.a, 3);
		EngineHost.Run(0.2f);
		// At about 1.12 s the goal system has stopped and been caught by the 0.5 s check at 1 s,
		// and the bar effect's 1 s fade is over.
		Assert.True(goal == null && bar == null && wave != null);
	}

	[Fact]
	public void ScorePopUp()
	{
		Scene.Play(GameManager.GameMode.ClockShowDown);
		Scene.Type(Kick);
		PopUpManager.instance.CreatePopUp(PopUpType.scoreincreaser);
		string expected = "+" + ScoreManager.instance.GetCurrentShotScore();
		// The kicked ball's curve counts.
		int curve = GameObject.Find("GameManager").GetComponent<BallHandler>().GetCurveAngel(InputManager.GetInstance().GetRefOfBall().transform.position);
		Assert.True(curve > 0);
		// The pop-up's value is the shot score, 10 plus the curve of the kicked ball.
		Assert.Equal("+" + (10 + curve), expected);
		GameObject popUp = One("ScoreIncreaser(Clone)");
		GUIText text = popUp.GetComponent<GUIText>();
		int top = 0, size = 0, frames = 0;
		Vector3 last = Vector3.zero;
		// Frames run until the pop-up destroys itself, at most 500; the loop records its last
		// position, its final font size and the largest font size it reached.
		for (; popUp != null && frames < 500; frames++)
		{
			EngineHost.Frame();
			last = popUp.transform.position;
			size = text.fontSize;
			top = Mathf.Max(top, size);
		}
		Assert.True(popUp == null);
		Assert.Equal(expected, text.text);
		Assert.Equal(100, top);
		Near(new Vector3(0.5f, 0.9f, 0), last);
		Assert.True(size <= 46);
		Assert.Equal(ScoreManager.instance.GetCurrentShotScore().ToString(), GameObject.Find("ScoreText").GetComponent<GUIText>().text);
		// The timer text shows the time left truncated to whole seconds by the int cast.
		Assert.Equal(((int)TimeAttack.instance.GetTimeLeft()).ToString(), GameObject.Find("TimerText").GetComponent<GUIText>().text);
	}

	[Fact]
	public void ScoreRules()
	{
		// Sudden death: the shot's score times the power; no timer source, so its text stays.
		Scene.Play(GameManager.GameMode.SuddenDeath);
		GuiTextManager.instance.UpdateText();
		Assert.Equal("x1", GameObject.Find("MultiplierText").GetComponent<GUIText>().text);
		Power(SuddenDeath.PowerType.x3);
		// A ball not yet kicked has no curve.
		int score = 3 * 10;
		PopUpManager.instance.CreatePopUp(PopUpType.scoreincreaser);
		GuiTextManager.instance.UpdateText();
		EngineHost.Frame();
		Assert.Equal("+" + score, One("ScoreIncreaser(Clone)").GetComponent<GUIText>().text);
		Assert.Equal("" + score, GameObject.Find("ScoreText").GetComponent<GUIText>().text);
		Assert.Equal("x3", GameObject.Find("MultiplierText").GetComponent<GUIText>().text);
		Assert.Equal("", GameObject.Find("TimerText").GetComponent<GUIText>().text);
		// Skill shots: the pop-up keeps the text it has.
		Scene.Play(GameManager.GameMode.SkillShots);
		// Sets the text on the prefab screen itself, so the clone starts with "Nice"; the assert
		// shows that skill shots don't overwrite it.
		PopUpManager.instance._ScoresubScreenManager._screens[0].GetComponent<GUIText>().text = "Nice";
		PopUpManager.instance.CreatePopUp(PopUpType.scoreincreaser);
		EngineHost.Frame();
		Assert.Equal("Nice", One("ScoreIncreaser(Clone)").GetComponent<GUIText>().text);
	}

	[Fact]
	public void PowerBar()
	{
		Scene.Play(GameManager.GameMode.Training);
		Transform bar = GameObject.Find("PowerBar").transform;
		// A second entry clears the first one's holder.
		BarAnimation.barAnimation.EntryAnimation();
		BarAnimation.barAnimation.EntryAnimation();
		float top = 0;
		for (int i = 0; i < 14; i++)
		{
			EngineHost.Frame();
			// One asserts that a single "Trial animation" holder exists on every frame, even after
			// two entries.
			One("Trial animation");
			top = Mathf.Max(top, bar.localScale.y);
		}
		Assert.True(top > 57, "overshoot " + top);
		EngineHost.Frame();
		// The scale first overshoots 57 and then settles exactly on (10, 57, 1); Assert.Equal uses
		// Vector3.Equals, so every component must match with no tolerance.
		Assert.Equal(new Vector3(10, 57, 1), bar.localScale);
		Assert.Empty(Scene.All("Trial animation"));
		BarAnimation.barAnimation.ExitAnimation();
		EngineHost.Run(0.18f);
		Assert.True(bar != null && bar.localScale.y < 57);
		EngineHost.Frame();
		Assert.True(GameObject.Find("PowerBar") == null);
		// The Transform reference can still be read after PowerBar is gone, and its y scale has
		// been brought to 0.
		Assert.Equal(0, bar.localScale.y);
		Assert.Empty(Scene.All("Trial animation"));
		// An exit during the entry ends as an exit alone.
		Scene.Play(GameManager.GameMode.Training);
		bar = GameObject.Find("PowerBar").transform;
		BarAnimation.barAnimation.EntryAnimation();
		// The exit starts 0.16 s into the entry; 0.4 s later the end state matches the plain exit
		// above.
		EngineHost.Run(0.16f);
		BarAnimation.barAnimation.ExitAnimation();
		EngineHost.Run(0.4f);
		Assert.True(GameObject.Find("PowerBar") == null);
		Assert.Equal(0, bar.localScale.y);
		Assert.Empty(Scene.All("Trial animation"));
	}

	[Fact]
	public void Instructions()
	{
		Scene.Play(GameManager.GameMode.SkillShots);
		// Returns the instruction clone whose GUIText matches the given text, or null when none
		// does, since List.Find gives the default.
		Func<string, GameObject> shown = text => Scene.All("InstructionScreen(Clone)").Find(go => go.GetComponent<GUIText>().text == text);
		// ChallengeInstructor's screen, with its inspector text and no face.
		Assert.False(shown("Write insctruction here").transform.GetChild(0).gameObject.activeSelf);
		InstructionManager.GetInstance().GenerateInstruction(InstructionManager.ImotionType.happy, "Go", true);
		// The third argument decides removal: "Go" is gone after 3 s, while "Stay" remains
		// together with the challenge screen, which makes the final count of two.
		InstructionManager.GetInstance().GenerateInstruction(InstructionManager.ImotionType.happy, "Stay", false);
		GameObject go = shown("Go");
		Assert.Equal("happy", go.transform.GetChild(0).name);
		Assert.True(go.transform.GetChild(0).gameObject.activeSelf);
		EngineHost.Run(2.9f);
		Assert.True(go != null);
		EngineHost.Run(0.1f);
		Assert.True(go == null);
		Assert.Equal(2, Scene.All("InstructionScreen(Clone)").Count);
	}

	[Fact]
	public void Scenery()
	{
		Scene.Play(GameManager.GameMode.Training);
		Material clouds = GameObject.Find("Clouds").renderer.material, grass = GameObject.Find("Grass").renderer.material;
		Transform wing = GameObject.Find("Wing").transform, plane = GameObject.Find("Plane").transform, rank = GameObject.Find("RankBoard").transform;
		// Only the change in the grass offset is checked, because its starting offset depends on
		// the screen ratio, as ScreenSizes shows.
		float grassX = grass.mainTextureOffset.x;
		Vector3 wingRight = wing.right;
		rank.localPosition = Vector3.zero;
		EngineHost.Run(1);
		Assert.Equal(0.51f, clouds.mainTextureOffset.x, 3);
		Assert.Equal(0, clouds.mainTextureOffset.y);
		Assert.Equal(0.5f, grass.mainTextureOffset.x - grassX, 3);
		// The wing turns 2 rad/s about the world forward axis.
		Assert.Equal(2 * Mathf.Rad2Deg, Vector3.Angle(wingRight, wing.right), 1);
		Near(Vector3.forward, wing.forward);
		// Precision 0 compares whole numbers, and Math.Abs ignores direction.
		Assert.Equal(5, Math.Abs(plane.position.x), 0);
		Near(new Vector3(0.1f, 0.9f, 0), rank.localPosition);
		Near(new Vector3(0.2f, 0, 0), GameObject.Find("TimeRank").transform.localPosition);
		// Past 1 the cloud offset's x starts over and y steps up a quarter.
		EngineHost.Run(2);
		Assert.Equal(0.43f, clouds.mainTextureOffset.x, 3);
		Assert.Equal(0.3f, clouds.mainTextureOffset.y, 3);
		// The plane turns back at 40; y wraps after reaching 1.
		EngineHost.Run(8);
		// At 5 units/s, 11 s gives 55 units of travel: 40 out and 15 back leaves |x| = 25.
		Assert.Equal(25, Math.Abs(plane.position.x), 0);
		Assert.Equal(0.3f, clouds.mainTextureOffset.y, 3);
	}

	[Fact]
	public void FlashingCameras()
	{
		// Exactly one camera is on from the load on; with this seed an index repeats: it must stay on.
		Random.seed = 1;
		Scene.Play(GameManager.GameMode.Training);
		GameObject[] flashes = GameObject.Find("FlashingCameras").GetComponent<FlashingCamera>().cameraObj;
		Assert.True(flashes[0].activeSelf);
		for (int i = 0; i < 500; i++)
		{
			Assert.Single(flashes, f => f.activeSelf);
			EngineHost.Frame();
		}
	}

	[Fact]
	public void Trail()
	{
		Scene.Play(GameManager.GameMode.Training);
		// Maps a screen y at x = 320 to the world point 10 units along the camera ray, the depth
		// the trail is expected at.
		Func<float, Vector3> at = y => Camera.main.ScreenPointToRay(new Vector3(320, y, 0)).GetPoint(10);
		Scene.Type("press 320 700");
		GameObject trail = One("SwipeTrail(Clone)");
		Near(at(700), trail.transform.position);
		Scene.Type("move 320 800");
		Near(at(800), trail.transform.position);
		// Released, it stays put while a new press makes another.
		Scene.Type("release 320 800", "press 320 600", "move 320 700");
		Near(at(800), trail.transform.position);
		Assert.Equal(2, Scene.All("SwipeTrail(Clone)").Count);
		Scene.Type("wait 0.76");
		Assert.True(trail != null);
		Scene.Type("wait 0.02");
		// The released trail is still there at 0.76 s and gone by 0.78 s.
		Assert.True(trail == null);
	}

	[Fact]
	public void Sparks()
	{
		Scene.Play(GameManager.GameMode.Training);
		// None while the swipe is only flicking.
		Scene.Type(Kick[0], Kick[1]);
		Assert.Empty(Scene.All("Spark(Clone)"));
		Scene.Type(Kick[2], Kick[3], "wait 0.2");
		// One per kick.
		Near(new Vector3(-4, -18, 90), One("Spark(Clone)").transform.position);
		// The next ball ends the swing capture.
		Scene.Type("wait 4");
		Assert.Equal(InputManager.InputStatus.idle, InputManager.GetInstance().GetInputStatus());
		Scene.Type("wait 0.4");
		// By 4.4 s input is idle again and the spark is gone.
		Assert.Empty(Scene.All("Spark(Clone)"));
	}

	[Fact]
	public void ImageFromUrl()
	{
		Scene.Play(GameManager.GameMode.Training);
		string dir = Directory.CreateTempSubdirectory("flick-").FullName, path = Path.Combine(dir, "face.png");
		File.WriteAllBytes(path, new Texture2D(5, 3).EncodeToPNG());
		GameObject image = GameObject.Find("ProfileImage");
		image.GetComponent<ImageLoader>().LoadFromURL(new Uri(path).AbsoluteUri);
		EngineHost.Frame();
		Directory.Delete(dir, true);
		Assert.Equal(5, image.guiTexture.texture.width);
		Assert.Equal(3, image.guiTexture.texture.height);
	}

	[Fact]
	public void ScreenSizes()
	{
		// Screen.width and Screen.height are static and shared by every test, so finally puts back
		// 640×960 even when an assert fails.
		try
		{
			// QuqlityHandler goes by the shorter side; PerformanceHelper by the 9:16 ratio.
			foreach (int[] size in new[] { new[] { 320, 480, 0, 0 }, new[] { 480, 320, 0, 0 }, new[] { 720, 1280, 1, 1 }, new[] { 640, 960, 1, 0 } })
			{
				Screen.width = size[0];
				Screen.height = size[1];
				Scene.Play(GameManager.GameMode.Training);
				Assert.Equal(size[2] == 1, GameObject.Find("Quality").GetComponent<QuqlityHandler>()._gActivateObject[0].activeSelf);
				Material grass = GameObject.Find("Grass").renderer.material;
				Transform stadium = One("Stadium").transform;
				Assert.Equal("Stands", stadium.parent.name);
				if (size[3] == 1)
				{
					Assert.Equal(new Vector2(2, 2), grass.mainTextureScale);
					Assert.Equal(new Vector2(0.5f, 0), grass.mainTextureOffset);
					Near(new Vector3(0, 0, 120), stadium.localPosition);
				}
				else
				{
					Assert.Equal(new Vector2(1, 1), grass.mainTextureScale);
					Near(new Vector3(0, 0, 130), stadium.localPosition);
				}
				// Without values of its own the replacement takes the original's place.
				Transform seats = One("Seats").transform;
				// On 9:16 screens "Seats" is an object with no MeshRenderer, yet it has the same
				// local position as on the other screens.
				Assert.Equal(size[3] == 1, seats.GetComponent<MeshRenderer>() == null);
				Near(new Vector3(0, 2, 125), seats.localPosition);
			}
		}
		finally
		{
			Screen.width = 640;
			Screen.height = 960;
		}
	}
}
