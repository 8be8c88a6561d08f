using UnityEngine;

/// <summary>
/// A skill-shots level: its assets, wind that grows shot by shot, a countdown, the ball spot and
/// why the game ended.
/// </summary>
public class LevelHandler : MonoBehaviour {
	public enum GameOverParameter {
		none,
		outBoundary,
		timeUp
	}
	public static LevelHandler instance;
	/// <summary>Objects carrying a LevelAssetHandler (rings, obstacles).</summary>
	public GameObject[] _arrLevelAssetHandlers;
	/// <summary>Wind added at every new ball.</summary>
	public int _windStep = 1;
	public float _levelTime = 60f;
	/// <summary>The ball must stay within these world x bounds.</summary>
	public float _minX = -40f;
	public float _maxX = 40f;
	/// <summary>Shots after which NoSwingStorm shifts the ball at random (0: never).</summary>
	public int _randomiseAfterShots = 3;
	public Vector3 _ballPos = new Vector3 (-4, -18.57f, 90);
	private int mWind;
	private int mShots;
	private float mTimeLeft;
	private bool mbTimerRunning = true;
	private GameOverParameter mGameOverParameter = GameOverParameter.none;
	private GameManager mGameManager;

	void Awake () {
		instance = this;
		mTimeLeft = _levelTime;
	}

	void Start () {
		mGameManager = GameObject.Find ("GameManager").GetComponent<GameManager> ();
	}

	void Update () {
		ChkBoundary ();
		if (mbTimerRunning && mGameManager.startGame) {
			mTimeLeft -= Time.deltaTime;
			if (mTimeLeft <= 0f) {
				mTimeLeft = 0f;
				mbTimerRunning = false;
				if (mGameOverParameter == GameOverParameter.none) {
					mGameOverParameter = GameOverParameter.timeUp;
				}
			}
		}
	}

	/// <summary>The wind grows by a step; counts as a new shot of the level.</summary>
	public void IncreaseWindEffect () {
		mWind += _windStep;
		mShots++;
	}

	public int GetWind () {
		return mWind;
	}

	/// <summary>True when every asset of the level has been passed.</summary>
	public bool ChKLevelCompletion () {
		for (int i = 0; i < _arrLevelAssetHandlers.Length; i++) {
			if (!_arrLevelAssetHandlers [i].GetComponent<LevelAssetHandler> ().IsPassed ()) {
				return false;
			}
		}
		return _arrLevelAssetHandlers.Length > 0;
	}

	public Vector3 GetBallPos () {
		return _ballPos;
	}

	public void SetBallPos (Vector3 pos) {
		_ballPos = pos;
	}

	/// <summary>True while the countdown runs.</summary>
	public bool getTimerCondition () {
		return mbTimerRunning;
	}

	public void ChangeTimerCondition (bool isStop) {
		mbTimerRunning = !isStop && mTimeLeft > 0f;
	}

	public bool ChkRaondomiseCondition () {
		return _randomiseAfterShots > 0 && mShots >= _randomiseAfterShots;
	}

	public GameOverParameter GetGameOverParameter () {
		ChkBoundary ();
		return mGameOverParameter;
	}

	/// <summary>Out of bounds once the ball leaves the level's x range.</summary>
	void ChkBoundary () {
		GameObject ball = InputManager.GetInstance ().GetRefOfBall ();
		if (mGameOverParameter == GameOverParameter.none && ball != null) {
			float x = ball.transform.position.x;
			if (x < _minX || x > _maxX) {
				mGameOverParameter = GameOverParameter.outBoundary;
			}
		}
	}
}
