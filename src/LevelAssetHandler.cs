using UnityEngine;

/// <summary>
/// A ring or obstacle of a level: passed when the ball comes within _radius of it.
/// </summary>
public class LevelAssetHandler : MonoBehaviour {
	public float _radius = 2f;
	private bool mbPassed;
	private BallHandler mBallHandler;

	void Start () {
		mBallHandler = GameObject.Find ("GameManager").GetComponent<BallHandler> ();
	}

	/// <summary>On the pass: hides its mesh and joins BallHandler's ring list (shown again there).</summary>
	void Update () {
		GameObject ball = InputManager.GetInstance ().GetRefOfBall ();
		if (!mbPassed && ball != null && Vector3.Distance (ball.transform.position, transform.position) <= _radius) {
			mbPassed = true;
			GetComponent<MeshRenderer> ().enabled = false;
			mBallHandler.ring.Add (gameObject);
		}
	}

	public bool IsPassed () {
		return mbPassed;
	}

	/// <summary>true: cleared for a new shot (not passed); false: counts as passed.</summary>
	public void SetAssetCleared (bool isCleared) {
		mbPassed = !isCleared;
	}
}
