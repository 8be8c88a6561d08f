using UnityEngine;

/// <summary>
/// Skill shots: the ball spots of the level, in turn, and the random shift of the ball near its
/// spot.
/// </summary>
public class SkillShots : MonoBehaviour {
	public static SkillShots instance;
	/// <summary>The level's ball spots, used in turn and then from the start again.</summary>
	public Vector3[] _ballPositions;
	/// <summary>Largest shift in x and in z of ChangePosInZone.</summary>
	public float _zoneRange = 5f;
	private int mPosIndex;
	private InputManager mInputManager;
	private CameraMovement mCameraMovement;
	private BallHandler mBallHandler;

	void Awake () {
		instance = this;
	}

	void Start () {
		mInputManager = GameObject.Find ("GameManager").GetComponent<InputManager> ();
		mCameraMovement = GameObject.Find ("Main Camera").GetComponent<CameraMovement> ();
		mBallHandler = GameObject.Find ("GameManager").GetComponent<BallHandler> ();
	}

	/// <summary>Gives LevelHandler the level's next ball spot.</summary>
	public void ChangeballPosition () {
		LevelHandler.instance.SetBallPos (_ballPositions [mPosIndex]);
		mPosIndex = (mPosIndex + 1) % _ballPositions.Length;
	}

	/// <summary>
	/// While no kick is under way, moves the ball to a random spot within _zoneRange of it,
	/// re-aims the camera and makes it BallHandler's spawn point.
	/// </summary>
	public void ChangePosInZone () {
		InputManager.InputStatus status = mInputManager.GetInputStatus ();
		if (status == InputManager.InputStatus.idle || status == InputManager.InputStatus.rotationInput) {
			GameObject ball = mInputManager.GetRefOfBall ();
			Vector3 ballpos = ball.transform.position;
			ballpos.x += Random.Range (-_zoneRange, _zoneRange);
			ballpos.z += Random.Range (-_zoneRange, _zoneRange);
			ball.transform.position = ballpos;
			mCameraMovement.ChangeCameraDirection (ball);
			mBallHandler.SetballPos (ballpos);
		}
	}
}
