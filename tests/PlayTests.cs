using System;
using UnityEngine;
using Xunit;
using Mode = GameManager.GameMode;

/// <summary>Play: kick, curve, aim, wind, camera, the next ball per mode, settings and events.</summary>
public class PlayTests
{
	static InputManager In { get { return InputManager.GetInstance(); } }
	static GameObject Ball { get { return In.GetRefOfBall(); } }
	static GameManager Game { get { return GameObject.Find("GameManager").GetComponent<GameManager>(); } }

	/// <summary>Types a press at the first point, moves to the others and releases at the last.</summary>
	static void Swipe(params float[] xy)
	{
		for (int i = 0; i < xy.Length; i += 2)
			Scene.Type(FormattableString.Invariant($"{(i == 0 ? "press" : "move")} {xy[i]} {xy[i + 1]}"));
		Scene.Type(FormattableString.Invariant($"release {xy[xy.Length - 2]} {xy[xy.Length - 1]}"));
	}

	/// <summary>Up through the ball at (283,154), then off to x.</summary>
	static void Kick(float x = 450)
	{
		Swipe(283, 60, 283, 200, x, 440);
	}

	static void Drag(float from, float to, float y = 500)
	{
		Swipe(from, y, to, y);
	}

	/// <summary>The kick's velocity (its frame already added a gravity step).</summary>
	static Vector3 Launch()
	{
		return Ball.rigidbody.velocity - Physics.gravity * EngineHost.FrameTime;
	}

	/// <summary>Frames until a new ball stands (the camera left the side range), at most 6 s, then the
	/// camera's ease back behind it (1 s).</summary>
	static GameObject NextBall(float ease = 1)
	{
		GameObject ball = Ball;
		for (int i = 0; i < 300 && Ball == ball; i++)
			EngineHost.Frame();
		EngineHost.Run(ease);
		return Ball;
	}

	static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.True((expected - actual).magnitude < 0.01f, expected + " " + actual);
	}

	[Fact]
	public void Flick()
	{
		Scene.Play(Mode.Training);
		GameObject ball = Ball;
		// Beside the ball: no kick.
		Swipe(150, 60, 150, 200, 300, 440);
		Assert.True(ball.rigidbody.isKinematic);
		Assert.Equal(Vector3.zero, ball.rigidbody.velocity);
		Kick();
		Assert.Equal(InputManager.InputStatus.capturingSwing, In.GetInputStatus());
		Assert.True(ball.rigidbody.useGravity && !ball.rigidbody.isKinematic);
		EngineHost.Run(1);
		Assert.True(ball.transform.position.z > 100 && ball.transform.position.x > 0, ball.transform.position.ToString());
	}

	[Fact]
	public void Curve()
	{
		Scene.Play(Mode.Training);
		Kick();
		float vx = Ball.rigidbody.velocity.x;
		// Each 510-pixel drag to the right adds about 0.09.
		for (int i = 0; i < 5; i++)
			Drag(50, 560);
		Assert.Equal(0.4f, In.GetTargetSwing());
		Assert.True(Ball.rigidbody.velocity.x > vx + 1, vx + " " + Ball.rigidbody.velocity);
	}

	[Fact]
	public void Aim()
	{
		Scene.Play(Mode.Training);
		// The drag's first frame only records the mouse: 72 pixels at 0.2 degrees.
		Drag(320, 400, 700);
		Assert.Equal(14.4f, Ball.transform.eulerAngles.y, 2);
		Assert.Equal(InputManager.InputStatus.idle, In.GetInputStatus());
		Assert.True(Ball.rigidbody.isKinematic);
	}

	[Fact]
	public void Wind()
	{
		Scene.Play(Mode.Training);
		Practice.instance.setWindEffect(5);
		Kick();
		float vx = Launch().x;
		EngineHost.Run(1);
		Assert.True(Ball.rigidbody.velocity.x > vx + 3, vx + " " + Ball.rigidbody.velocity);
	}

	[Fact]
	public void Follow()
	{
		Scene.Play(Mode.Training);
		GameObject ball = Ball;
		Transform cam = In.GetCameraref().transform;
		Vector3 from = cam.position;
		Kick();
		EngineHost.Run(1);
		Assert.Null(cam.parent);
		Assert.True(cam.position.z > from.z + 1 && cam.position.x > from.x, cam.position.ToString());
		NextBall(0);
		Assert.True(ball == null);
		Near(GameScene.BallSpot, Ball.transform.position);
		Assert.True(Ball.rigidbody.isKinematic);
		Assert.Same(Ball.transform, cam.parent);
		// It eases back over 1 s.
		Assert.True((cam.position - from).magnitude > 1, cam.position.ToString());
		EngineHost.Run(1);
		Near(from, cam.position);
		Assert.Equal(InputManager.InputStatus.idle, In.GetInputStatus());
		// A kick while it eases back, 0.2 s after the ball shows, brings the next ball too.
		Kick();
		ball = NextBall(0.2f);
		Kick();
		Assert.NotSame(ball, NextBall(0));
	}

	[Fact]
	public void NextBallClock()
	{
		Scene.Play(Mode.ClockShowDown);
		UnityEngine.Random.seed = 1;
		Kick();
		NextBall();
		Assert.Empty(Scene.All("RoundUpPopUp(Clone)"));
		Near(GameScene.BallSpot, Ball.transform.position);
		// The scene's round is two shots.
		Kick();
		NextBall();
		Assert.Single(Scene.All("RoundUpPopUp(Clone)"));
		Vector3 spot = Ball.transform.position;
		Assert.True(spot != GameScene.BallSpot && spot.x >= -5 && spot.x <= -3 && spot.z >= 86 && spot.z <= 94, spot.ToString());
		Assert.NotEqual(0, TimeAttack.instance.GetWind());
		EngineHost.Frame();
		Assert.True(Scene.All("RoundLabel")[0].activeSelf);
		// A scene without the time-attack screen: the round's end still moves the ball.
		Scene.Play(Mode.ClockShowDown);
		TimeAttackScreenGUIItemsManager.instance = null;
		Kick();
		NextBall();
		Kick();
		NextBall();
		Assert.NotEqual(GameScene.BallSpot, Ball.transform.position);
		Near(TimeAttack.instance.GetBallPos(), Ball.transform.position);
	}

	[Fact]
	public void NextBallSudden()
	{
		Scene.Play(Mode.SuddenDeath);
		UnityEngine.Random.seed = 3;
		GameObject target = Scene.All("TargetRing(Clone)")[0];
		Kick();
		NextBall(0);
		SuddenDeath.PowerType power = SuddenDeath.instance.GetPowerType();
		Assert.NotEqual(SuddenDeath.PowerType.none, power);
		Assert.Single(Scene.All("PowerUpX" + ((int)power + 1) + "(Clone)"));
		EngineHost.Run(1);
		Assert.True(target == null);
		Assert.NotEqual(target.transform.position, Scene.All("TargetRing(Clone)")[0].transform.position);
		Kick();
		NextBall();
		// The third of three balls.
		GameObject last = Ball;
		Kick();
		NextBall();
		Assert.False(Game.startGame);
		Assert.Same(last, Ball);
	}

	[Fact]
	public void NextBallSkill()
	{
		Scene.Play(Mode.SkillShots);
		GameObject[] rings = LevelHandler.instance._arrLevelAssetHandlers;
		// The rings stand on the kick's path.
		Kick();
		EngineHost.Run(1.2f);
		Assert.False(rings[0].renderer.enabled || rings[1].renderer.enabled);
		NextBall();
		Assert.True(rings[0].renderer.enabled && rings[1].renderer.enabled);
		Assert.False(rings[0].GetComponent<LevelAssetHandler>().IsPassed() || rings[1].GetComponent<LevelAssetHandler>().IsPassed());
		// Beside the challenge's own screen.
		Assert.Contains(Scene.All("InstructionScreen(Clone)"), o => o.GetComponent<GUIText>().text.StartsWith("THATS JUST A FLUKE") && o.transform.GetChild(0).gameObject.activeSelf);
		// The level's wind grew a step: the next kick, off to the left and out of bounds, bends right.
		GameObject ball = Ball;
		Kick(100);
		float vx = Launch().x;
		EngineHost.Run(1);
		Assert.True(ball.rigidbody.velocity.x > vx + 0.5f, vx + " " + ball.rigidbody.velocity);
		NextBall();
		Assert.False(Game.startGame);
		Assert.Equal(LevelHandler.GameOverParameter.outBoundary, LevelHandler.instance.GetGameOverParameter());
		Assert.Same(ball, Ball);
	}

	[Fact]
	public void PracticeSettings()
	{
		Scene.Play(Mode.Training);
		Practice.instance.setWindEffect(3);
		Practice.instance.ChangeWindType(Practice.WindType.left);
		Practice.instance.Setdistance(10);
		Kick(100);
		float vx = Launch().x;
		EngineHost.Run(1);
		Assert.True(Ball.rigidbody.velocity.x < vx - 1.5f, vx + " " + Ball.rigidbody.velocity);
		NextBall();
		// No wind, so the kick to the right leaves the side range from any spot in it.
		Practice.instance.setWindEffect(0);
		Practice.instance.ChangePosInZone();
		Vector3 spot = Ball.transform.position;
		Assert.True(spot.x >= -24 && spot.x < 20 && spot.z >= 75 && spot.z < 85, spot.ToString());
		// Turned to the target (-4,-14,115); the next ball stands there too.
		Assert.Equal(Mathf.Atan2(-4 - spot.x, 115 - spot.z) * Mathf.Rad2Deg, Mathf.DeltaAngle(0, Ball.transform.eulerAngles.y), 1);
		Kick();
		NextBall();
		Near(spot, Ball.transform.position);
	}

	[Fact]
	public void BallSelection()
	{
		Scene.Play(Mode.Training);
		BallType[] balls = BallSelectionManager.GetInstance()._ballType;
		balls[0].isSelected = false;
		balls[1].isSelected = true;
		Kick();
		NextBall();
		Assert.Same(balls[1].ballTexture, Ball.transform.GetChild(0).renderer.material.mainTexture);
		Assert.Equal(30, In._ballSpeed);
		Assert.Equal(1, In._windRsistance);
		Assert.Equal(2f, In.swingSensitivity);
	}

	[Fact]
	public void Sensitivity()
	{
		Scene.Play(Mode.Training);
		In.Setsensityvity(2, 0);
		// A new scene on the same device.
		GameScene.Load(Mode.Training);
		EventManager.RaiseGameStart();
		Assert.Equal(20f, In.flickSensityvity);
		Assert.Equal(1f, PlayerPrefs.GetFloat("swingvalue"));
		Kick();
		Assert.True(Launch().magnitude > 50, Launch().ToString());
	}

	[Fact]
	public void Events()
	{
		Scene.FreshPrefs();
		GameScene.Load(Mode.Training);
		GameObject ball = Ball;
		Kick();
		Assert.True(ball.rigidbody.isKinematic);
		EventManager.RaiseGameStart();
		Kick();
		EventManager.RaisePause();
		Vector3 at = ball.transform.position;
		EngineHost.Run(0.5f);
		Assert.Equal(at, ball.transform.position);
		Assert.False(In.enabled || In.GetCameraref().GetComponent<CameraMovement>().enabled);
		EventManager.RaiseResume();
		Assert.True(ball.rigidbody.useGravity);
		EngineHost.Run(0.5f);
		Assert.True(ball.transform.position.z > at.z + 5);
		EventManager.RaiseGameOver();
		Assert.False(Game.startGame);
		ball = NextBall();
		Kick();
		Assert.True(ball.rigidbody.isKinematic);
		EventManager.RaiseGameStart();
		EventManager.RaiseHome();
		Assert.False(Game.startGame);
		Transform cam = In.GetCameraref().transform;
		Near(new Vector3(-3.94f, -18.0975f, 93.608f), cam.position);
		// Once the InputManager is gone, Home no longer moves its camera.
		UnityEngine.Object.Destroy(In);
		EngineHost.Frame();
		cam.position = Vector3.zero;
		EventManager.RaiseHome();
		Assert.Equal(Vector3.zero, cam.position);
	}

	[Fact]
	public void MenuCamera()
	{
		Scene.FreshPrefs();
		GameScene.Load(Mode.Training);
		Transform cam = GameObject.Find("Menu Camera").transform;
		Func<bool> orbits = () => { Vector3 at = cam.position; EngineHost.Run(0.2f); return cam.position != at; };
		Assert.True(orbits());
		EventManager.RaiseGameStart();
		Assert.False(orbits());
		EventManager.RaiseGameOver();
		Assert.True(orbits());
		EventManager.RaiseReStart();
		Assert.False(orbits());
		EventManager.RaiseHome();
		Assert.True(orbits());
	}

	// Rules.

	[Fact]
	public void PowerBands()
	{
		// Power = swipe / 15 + swipe speed / 2000, banded; launched 45 degrees up at power * 10 / 10.
		Bands(3, 283, 120, 283, 200);
		Bands(15, 283, 60, 283, 260);
		// Press, 20 move frames, release: 0.42 s.
		float swipe = new Vector2(167, 380).magnitude;
		Bands(swipe / 15 + swipe / 0.42f / 2000, 283, 60, 283, 200, 450, 440);
		Bands(30, 283, 60, 283, 200, 450, 500);
	}

	static void Bands(float power, params float[] swipe)
	{
		Scene.Play(Mode.Training);
		Swipe(swipe);
		Vector3 v = Launch();
		Assert.Equal(power, v.magnitude, 2);
		Assert.Equal(v.y, new Vector2(v.x, v.z).magnitude, 3);
	}

	[Fact]
	public void SwingRules()
	{
		Scene.Play(Mode.Training);
		Kick();
		// Leftward drags count on release: their length at depth 1 (60-degree view, 960 high) / 7, negative.
		Drag(500, 50);
		Assert.Equal(-450 * 2 * (float)Math.Tan(Math.PI / 6) / 960 / 7, In.GetTargetSwing(), 4);
		for (int i = 0; i < 5; i++)
			Drag(500, 50);
		Assert.Equal(-0.4f, In.GetTargetSwing());
		// Swing off: drags add nothing.
		In.SetSwingCondition(true);
		Drag(50, 560);
		Assert.Equal(-0.4f, In.GetTargetSwing());
	}

	[Fact]
	public void WindRules()
	{
		Scene.Play(Mode.Training);
		// Wind 5 for None, FireShot, CannonBall, PaperSoul; one step turns (0,0,10) by wind * 0.02 in x.
		int[] winds = { 5, 2, 0, 7 };
		for (int i = 0; i < winds.Length; i++)
		{
			Ball.GetComponent<Ball>()._ballProperty._powerType = (PowerUpType)i;
			Ball.rigidbody.velocity = new Vector3(0, 0, 10);
			In.SetWindEffect(5);
			EngineHost.Frame();
			Assert.Equal(winds[i] * 0.02f, Ball.rigidbody.velocity.x, 3);
		}
	}

	[Fact]
	public void GameOverRules()
	{
		Scene.Play(Mode.Training);
		EngineHost.Run(1);
		Assert.False(Game.ChkGameOverCondition());
		Over(Mode.ClockShowDown, () => EngineHost.Run(59), () => EngineHost.Run(2));
		Over(Mode.SuddenDeath, () => { SuddenDeath.instance.UpdateBall(); SuddenDeath.instance.UpdateBall(); }, () => SuddenDeath.instance.UpdateBall());
		Over(Mode.SkillShots, () => EngineHost.Run(59), () => EngineHost.Run(2));
	}

	/// <summary>Not over after before, over after after; GameOver raised once.</summary>
	static void Over(Mode mode, Action before, Action after)
	{
		Scene.Play(mode);
		int overs = 0;
		EventManager.GameOver += () => overs++;
		before();
		Assert.False(Game.ChkGameOverCondition());
		after();
		Assert.True(Game.ChkGameOverCondition());
		Assert.True(Game.ChkGameOverCondition());
		Assert.Equal(1, overs);
		Assert.False(Game.startGame);
	}

	[Fact]
	public void Detection()
	{
		Scene.Play(Mode.Training);
		Vector3 at = Camera.main.WorldToScreenPoint(Ball.transform.position);
		// 60 pixels each way around the ball, bounds excluded: up the side, across above or below.
		foreach (float d in new[] { 59.9f, -59.9f, 60, -60 })
		{
			float x = at.x + d, y = at.y + d;
			Assert.Equal(Math.Abs(d) < 60, Kicks(x, 60, x, 300));
			Assert.Equal(Math.Abs(d) < 60, Kicks(at.x - 150, y, at.x + 150, y, at.x + 150, 440));
		}
	}

	static bool Kicks(params float[] swipe)
	{
		Scene.Play(Mode.Training);
		Swipe(swipe);
		return !Ball.rigidbody.isKinematic;
	}

	[Fact]
	public void TurnLimit()
	{
		Scene.Play(Mode.Training);
		Drag(320, 640, 700);
		Assert.Equal(30, Ball.transform.eulerAngles.y, 3);
		Drag(640, 0, 700);
		Assert.Equal(-30, Mathf.DeltaAngle(0, Ball.transform.eulerAngles.y), 3);
		// About the aim at a new spot.
		UnityEngine.Random.seed = 1;
		Practice.instance.ChangePosInZone();
		float aim = Ball.transform.eulerAngles.y;
		Drag(0, 640, 700);
		Assert.Equal(30, Mathf.DeltaAngle(aim, Ball.transform.eulerAngles.y), 3);
	}
}
