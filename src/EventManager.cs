using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Game-wide events (what the menus raise), the kick that sends the ball off, and the aiming turn
/// of the ball before the kick. Lives on "GameManager" beside InputManager and GameManager.
/// </summary>
public class EventManager : MonoBehaviour {
	public delegate void GameEvent();
	public static event GameEvent GameStart;
	public static event GameEvent GameOver;
	public static event GameEvent ReStart;
	public static event GameEvent Home;
	public static event GameEvent Pause;
	public static event GameEvent Resume;
	/// <summary>Balls made in play (BallHandler adds each new one).</summary>
	public static List<GameObject> ActiveObjects = new List<GameObject>();

	/// <summary>Largest turn, in degrees either way, away from the aim SetEuelerAngel stored.</summary>
	public float _rotationLimit = 30f;
	/// <summary>Degrees of turn per pixel of horizontal drag.</summary>
	public float _rotationSpeed = 0.2f;
	private GameManager mGameManager;
	private Vector3 mEulerAngel;
	private Vector3 mLastMousePos;
	private bool mbDragging;

	void Awake () {
		// A new scene starts with no listeners from the old one.
		GameStart = null;
		GameOver = null;
		ReStart = null;
		Home = null;
		Pause = null;
		Resume = null;
		ActiveObjects.Clear ();
		mGameManager = GetComponent<GameManager> ();
	}

	public static void RaiseGameStart () { if (GameStart != null) GameStart (); }
	public static void RaiseGameOver () { if (GameOver != null) GameOver (); }
	public static void RaiseReStart () { if (ReStart != null) ReStart (); }
	public static void RaiseHome () { if (Home != null) Home (); }
	public static void RaisePause () { if (Pause != null) Pause (); }
	public static void RaiseResume () { if (Resume != null) Resume (); }

	/// <summary>
	/// The kick: this mode's wind for the shot, the ball under gravity at dir * power *
	/// flickSensityvity / 10, and the camera let go of the ball to follow it.
	/// </summary>
	public void AddForceToball (GameObject ball, float power, Vector3 dir) {
		InputManager inputManager = InputManager.GetInstance ();
		switch (mGameManager.GetGameMode ()) {
		case GameManager.GameMode.Training:
			inputManager.SetWindEffect (Practice.instance.GetPracticeWind ());
			break;
		case GameManager.GameMode.ClockShowDown:
			inputManager.SetWindEffect (TimeAttack.instance.GetWind ());
			break;
		case GameManager.GameMode.SkillShots:
			inputManager.SetWindEffect (LevelHandler.instance.GetWind ());
			break;
		}
		ball.rigidbody.useGravity = true;
		ball.rigidbody.isKinematic = false;
		ball.rigidbody.velocity = dir * power * inputManager.flickSensityvity / 10f;
		Camera camera = inputManager.GetCameraref ();
		camera.transform.parent = null;
		CameraMovement cameraMovement = camera.GetComponent<CameraMovement> ();
		cameraMovement._gtarget = ball;
		cameraMovement.CameraSpeed (power);
		cameraMovement.SetRotateCondition (false);
	}

	public void Rotation (GameObject ball) {
		TurnBall (ball);
	}

	public void RotationIos (GameObject ball) {
		TurnBall (ball);
	}

	/// <summary>The aim the turn is measured from (CameraMovement sets it when it re-aims).</summary>
	public void SetEuelerAngel (Vector3 angel) {
		mEulerAngel = angel;
	}

	/// <summary>
	/// While the mouse is held, the horizontal drag since the last call turns the ball about y,
	/// within _rotationLimit of the stored aim. The first call of a press only records the position.
	/// </summary>
	void TurnBall (GameObject ball) {
		if (!Input.GetMouseButton (0) || ball == null) {
			mbDragging = false;
			return;
		}
		Vector3 mousePos = Input.mousePosition;
		if (!mbDragging) {
			mbDragging = true;
			mLastMousePos = mousePos;
			return;
		}
		float turn = (mousePos.x - mLastMousePos.x) * _rotationSpeed;
		mLastMousePos = mousePos;
		Vector3 angles = ball.transform.eulerAngles;
		float offset = Mathf.Clamp (Mathf.DeltaAngle (mEulerAngel.y, angles.y) + turn, -_rotationLimit, _rotationLimit);
		ball.transform.eulerAngles = new Vector3 (angles.x, mEulerAngel.y + offset, angles.z);
	}
}
