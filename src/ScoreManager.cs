using UnityEngine;

/// <summary>
/// Scores the shot of the ball in play.
/// </summary>
public class ScoreManager : MonoBehaviour {
	public static ScoreManager instance;
	/// <summary>Points of any scored shot, before the curve bonus.</summary>
	public int _baseScore = 10;
	private BallHandler mBallHandler;

	void Awake () {
		instance = this;
	}

	void Start () {
		mBallHandler = GameObject.Find ("GameManager").GetComponent<BallHandler> ();
	}

	/// <summary>
	/// The base score plus, once the ball is kicked, one point per degree of curve of its path so
	/// far, times the sudden-death power (x2, x3, x4) when one is on.
	/// </summary>
	public int GetCurrentShotScore () {
		InputManager inputManager = InputManager.GetInstance ();
		int score = _baseScore;
		if (inputManager.GetInputStatus () == InputManager.InputStatus.capturingSwing) {
			score += mBallHandler.GetCurveAngel (inputManager.GetRefOfBall ().transform.position);
		}
		if (SuddenDeath.instance != null) {
			score *= SuddenDeath.instance.GetMultiplier ();
		}
		return score;
	}
}
