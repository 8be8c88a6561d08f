using UnityEngine;
using System.Collections;

/// <summary>
/// Sudden death: a fixed number of balls, each with a random power (score multiplier), and a
/// target that moves to a new random spot after every shot.
/// </summary>
public class SuddenDeath : MonoBehaviour {
	public enum PowerType {
		none,
		x2,
		x3,
		x4
	}
	public static SuddenDeath instance;
	public int _totalBalls = 5;
	public GameObject _targetPrefab;
	/// <summary>Box the target is placed in.</summary>
	public Vector3 _targetZoneMin = new Vector3 (-15, -10, 115);
	public Vector3 _targetZoneMax = new Vector3 (5, -5, 115);
	/// <summary>Box the ball is placed in.</summary>
	public Vector3 _ballZoneMin = new Vector3 (-20, -18.57f, 80);
	public Vector3 _ballZoneMax = new Vector3 (15, -18.57f, 95);
	/// <summary>Seconds an old target takes to shrink away.</summary>
	public float _shrinkTime = 0.5f;
	private int mBallsLeft;
	private PowerType mPowerType = PowerType.none;
	private GameObject mTargetClone;

	void Awake () {
		instance = this;
		mBallsLeft = _totalBalls;
	}

	void Start () {
		GeneRateTarget ();
	}

	public PowerType GetPowerType () {
		return mPowerType;
	}

	/// <summary>The score factor of the power: 1 for none, else 2, 3 or 4.</summary>
	public int GetMultiplier () {
		return (int)mPowerType + 1;
	}

	public int GetBallsLeft () {
		return mBallsLeft;
	}

	/// <summary>One ball used; the next gets a random power.</summary>
	public void UpdateBall () {
		mBallsLeft--;
		mPowerType = (PowerType)Random.Range (0, 4);
	}

	/// <summary>A new target clone at a random spot of the target zone.</summary>
	public void GeneRateTarget () {
		mTargetClone = Instantiate (_targetPrefab, RandomSpot (_targetZoneMin, _targetZoneMax), _targetPrefab.transform.rotation) as GameObject;
	}

	public Vector3 GetTargetCloneLocalScale () {
		return mTargetClone != null ? mTargetClone.transform.localScale : Vector3.zero;
	}

	/// <summary>
	/// Shrinks the target clone of the moment (taken at the call, before a new one is made) from
	/// scale to nothing over _shrinkTime, then destroys it.
	/// </summary>
	public IEnumerator DestroyTarget (Vector3 scale) {
		GameObject target = mTargetClone;
		float elapsed = 0f;
		while (target != null && elapsed < _shrinkTime) {
			target.transform.localScale = Vector3.Lerp (scale, Vector3.zero, elapsed / _shrinkTime);
			yield return null;
			elapsed += Time.deltaTime;
		}
		if (target != null) {
			target.transform.localScale = Vector3.zero;
			Destroy (target);
		}
	}

	/// <summary>A random ball spot of the ball zone.</summary>
	public Vector3 ChangeBallPos () {
		return RandomSpot (_ballZoneMin, _ballZoneMax);
	}

	Vector3 RandomSpot (Vector3 min, Vector3 max) {
		return new Vector3 (Random.Range (min.x, max.x), Random.Range (min.y, max.y), Random.Range (min.z, max.z));
	}
}
