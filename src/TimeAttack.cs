using UnityEngine;

/// <summary>
/// Clock showdown: a countdown, shots counted into rounds, and per round a new ball spot in the
/// zone and a new wind.
/// </summary>
public class TimeAttack : MonoBehaviour {
	public enum HittedStatus {
		hitted,
		notHitted
	}
	public static TimeAttack instance;
	/// <summary>Seconds of play.</summary>
	public float _totalTime = 60f;
	public int _shotsPerRound = 5;
	/// <summary>Wind strength of a round is drawn from -_maxWind to _maxWind.</summary>
	public int _maxWind = 5;
	/// <summary>The first ball spot; later ones are drawn in the box _zoneMin.._zoneMax.</summary>
	public Vector3 _ballPos = new Vector3 (-4, -18.57f, 90);
	public Vector3 _zoneMin = new Vector3 (-20, -18.57f, 80);
	public Vector3 _zoneMax = new Vector3 (15, -18.57f, 95);
	public GameObject _flashingZone;
	/// <summary>Whether this game shows the flashing zone on each new ball.</summary>
	public bool _useFlashingZone;
	private float mTimeLeft;
	private bool mbTimerStopped;
	private int mShots;
	private bool mbRoundUp;
	private int mWind;
	private HittedStatus mHittedStatus = HittedStatus.notHitted;
	private GameManager mGameManager;

	void Awake () {
		instance = this;
		mTimeLeft = _totalTime;
	}

	void Start () {
		mGameManager = GameObject.Find ("GameManager").GetComponent<GameManager> ();
	}

	/// <summary>Counts down while a game is on and the timer is not stopped.</summary>
	void Update () {
		if (!mbTimerStopped && mGameManager.startGame && mTimeLeft > 0f) {
			mTimeLeft = Mathf.Max (0f, mTimeLeft - Time.deltaTime);
		}
	}

	/// <summary>notHitted starts a new shot; every _shotsPerRound shots make a round up.</summary>
	public void SetHittedStatus (HittedStatus status) {
		mHittedStatus = status;
		if (status == HittedStatus.notHitted) {
			mShots++;
			if (mShots % _shotsPerRound == 0) {
				mbRoundUp = true;
			}
		}
	}

	public bool ChkRoundComdition () {
		return mbRoundUp;
	}

	public void SetRoundUpCondition (bool isRoundUp) {
		mbRoundUp = isRoundUp;
	}

	public void ChangeTimerCondition (bool isStop) {
		mbTimerStopped = isStop;
	}

	public float GetTimeLeft () {
		return mTimeLeft;
	}

	public bool GetFlashingZoneCondition () {
		return _useFlashingZone && _flashingZone != null;
	}

	public void ActivateFlashingZone (bool isActive) {
		_flashingZone.SetActive (isActive);
	}

	/// <summary>Draws the next ball spot in the zone.</summary>
	public void ChangeBallPosition () {
		_ballPos = new Vector3 (Random.Range (_zoneMin.x, _zoneMax.x), Random.Range (_zoneMin.y, _zoneMax.y), Random.Range (_zoneMin.z, _zoneMax.z));
	}

	/// <summary>Draws a new wind, strength and side.</summary>
	public void ChangeWindDirection () {
		mWind = Random.Range (-_maxWind, _maxWind + 1);
	}

	public Vector3 GetBallPos () {
		return _ballPos;
	}

	public int GetWind () {
		return mWind;
	}
}
