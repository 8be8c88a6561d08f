/*
 * Holds the practice-mode settings: wind strength and direction, and the ball's distance. The wind
 * and distance are static and reset in Start, because static values outlive a scene reload.
 * GetPracticeWind turns the strength into a signed value, positive for right and negative for
 * left. Setdistance and GetDistance convert a slider value to a z position and back.
 */
using UnityEngine;

public class Practice : MonoBehaviour {
	private float mfwindSliderValue=10.0f;
	private float mfPositionValue=10.0f;
	public enum WindType
	{
		right,
		left
	}
	public static Practice instance;
	private static int miWindEffect;
	private static float midistanceToincrease=90.0f;

	private BallHandler _ballHandler;
	private bool ispause;
	public Vector3 windBtnPos;
	public Vector3 distBtnPos;
	public WindType _windType;
	private InputManager _inputManager;
	private CameraMovement _cameraMovement;
	void Start () {
		this.ispause = true;
		instance = this;
		this._inputManager = GameObject.Find ("GameManager").GetComponent<InputManager> ();
		this._cameraMovement = GameObject.Find ("Main Camera").GetComponent<CameraMovement> ();
		this._ballHandler = GameObject.Find ("GameManager").GetComponent<BallHandler> ();
		miWindEffect = 0;
		midistanceToincrease = 90.0f;
		windBtnPos = new Vector3 (0.056f, 0.225f, 1.5f);
		distBtnPos = new Vector3 (0.94f, 0.225f, 1.5f);

	}

	void Update () {
	
	}
	public int GetPracticeWind()
	{
		switch (this._windType) {
		case WindType.right:
			return miWindEffect;
		case WindType.left:
			return -miWindEffect;
		default:
			return 0;
		}
	}
	public float GetDistanceToincrease()
	{
		return midistanceToincrease;
	}
	public void ChangePosInZone()
	{
		if (this._inputManager.GetInputStatus () == InputManager.InputStatus.idle || this._inputManager.GetInputStatus()==InputManager.InputStatus.rotationInput) {
			GameObject ball=this._inputManager.GetRefOfBall();
			Vector3 ballpos=ball.transform.position;
			// These are int overloads with an exclusive maximum, so x falls in -24..19 and the z
			// jitter in -5..4.
			ballpos.x=Random.Range(-24,20);
			ballpos.z=midistanceToincrease+Random.Range(-5,5);
			ball.transform.position=ballpos;
			this._cameraMovement.ChangeCameraDirection(ball);
			// Storing the spot in BallHandler makes the next spawned ball start here as well.
			this._ballHandler.SetballPos(ballpos);
		}
	}
	public void ChangeWindType(WindType windtype)
	{
		switch (windtype) {
		case WindType.left:
			this._windType=WindType.left;
			break;
		case WindType.right:
			this._windType=WindType.right;

			break;
		}
	}
	public void SetPauseCondition(bool x)
	{
		this.ispause = x;
	}
	public void setWindEffect(int x)
	{
		miWindEffect=x;
	}
	public void Setdistance(int x)
	{
		// Slider value to z: Setdistance(20) gives z 70.
		midistanceToincrease = 90 - x;
	}
	public int GetDistance()
	{
		// With z 70 this returns 45, so it does not simply undo Setdistance.
		return 115-(int)midistanceToincrease;
	}

	
}
