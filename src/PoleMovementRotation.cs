using UnityEngine;

/// <summary>
/// Turns the poles (this object) about y while a game is on; ReSet puts them back.
/// </summary>
public class PoleMovementRotation : MonoBehaviour {
	public static PoleMovementRotation instance;
	/// <summary>Degrees per second.</summary>
	public float _rotationSpeed = 20f;
	private Vector3 mStartAngles;
	private float mAngle;
	private GameManager mGameManager;

	void Awake () {
		instance = this;
		mStartAngles = transform.localEulerAngles;
	}

	void Start () {
		mGameManager = GameObject.Find ("GameManager").GetComponent<GameManager> ();
	}

	void Update () {
		if (mGameManager.startGame) {
			mAngle += _rotationSpeed * Time.deltaTime;
			transform.localEulerAngles = mStartAngles + new Vector3 (0, mAngle, 0);
		}
	}

	public void ReSet () {
		mAngle = 0f;
		transform.localEulerAngles = mStartAngles;
	}
}
