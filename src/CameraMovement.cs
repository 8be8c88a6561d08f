/*
 * Moves the main camera after a shot and sets it back behind each new ball. Each frame it can
 * pitch toward _glookAt, chase _gtarget along z at a speed set through CameraSpeed, and call
 * BallHandler.GenerateBall once it drifts past either side marker. ChangeCameraDirection turns a
 * ball toward _glookAt and starts ResetCamera, which eases the camera to a fixed spot behind and
 * above that ball.
 */
using UnityEngine;
using System.Collections;

public class CameraMovement : MonoBehaviour {
	public GameObject rightCameraRange;
	public GameObject leftCameraRange;
	public GameObject _gtarget;
	public GameObject _glookAt;
	public GameObject _cameraObject;
	public InputManager _inputManager;
	public GameManager _gameManager;
	public BallHandler _ballHandler;
	public EventManager _eventManager;
	private Quaternion mqRotaion;
	private bool mblookAt=true;
	private bool mbrotation;
	private float mCameraSpeed;
	private float _frotaionSpeed=0.1f;
	private float _fmovingSpeed=0.15f;
	private Vector3 targetAngel;
	private Vector3 targetPos;
	private bool mbfollowtarget=true;

	void Start () {
	}
	
	void Update()
	{

		if(_gtarget==null)
		{
				return;
		}
		
		if(mbrotation)
		{
		 // The x parts are zeroed, so the camera never turns sideways toward the look-at point.
		 // The Slerp factor of deltaTime times 0.1 makes the turn very gradual.
		 mqRotaion=Quaternion.LookRotation(new Vector3(0,_glookAt.transform.position.y,_glookAt.transform.position.z)-new Vector3(0,transform.position.y, transform.position.z));
		 transform.rotation=Quaternion.Slerp(transform.rotation, mqRotaion, Time.deltaTime*_frotaionSpeed);
	
		}
		if(mbfollowtarget)
		{
			// Chases only while the target is more than 2 units ahead on z. Speed is 0.15 times
			// mCameraSpeed units per second, so a speed of 0 leaves the camera still.
			if(_gtarget.transform.position.z-this.transform.position.z>2f)
			{
				this.transform.position=Vector3.MoveTowards(this.transform.position,_gtarget.transform.position, _fmovingSpeed*Time.deltaTime*mCameraSpeed);

			}

		}

		// Crossing either marker spawns a new ball, and this repeats every frame the camera stays
		// outside. The new ball's ChangeCameraDirection then eases the camera back.
		if (this.transform.position.x < this.leftCameraRange.transform.position.x) {
			GameObject ballref=this._inputManager.GetRefOfBall();
			Camera camera=this._inputManager.GetCameraref();
			this._ballHandler.GenerateBall(camera,ballref);
		}
		if (this.transform.position.x > this.rightCameraRange.transform.position.x) {
			GameObject ballref=this._inputManager.GetRefOfBall();
			Camera camera=this._inputManager.GetCameraref();
			this._ballHandler.GenerateBall(camera,ballref);
		}

		if (this.transform.position.z > this._cameraObject.transform.position.z)
		{
			// Past the camera object's z, speed eases toward 2 at a rate proportional to itself:
			// at speed 1 it gains deltaTime/1.5 per frame, and at 0 it never changes.
			this.mCameraSpeed=Mathf.MoveTowards(this.mCameraSpeed, 2.0f,Time.deltaTime*mCameraSpeed/1.5f);
		}
	}
	public void SetMoveCondition(bool istrue)
	{
		// The argument is inverted: true stops following the target and false starts it.
		if(istrue)
		{
			mbfollowtarget=false;
		}
		else{
			mbfollowtarget=true;
		}
	}
	public void SetRotateCondition(bool istrue)
	{
		// Inverted too: true stops the pitch rotation in Update.
		if(istrue)
		{
			mbrotation=false;
		}
		else{
			mbrotation=true;
		}
	}
	public void ChangeCameraDirection(GameObject ball)
	{
		if (ball == null)
						return;
		Vector3 _gtargetdirection = this._glookAt.transform.position - ball.transform.position;
		// The ball faces _glookAt on the ground plane with any pitch removed. The target pitch of
		// 354 matches the angle GenerateBall gives the camera.
		ball.transform.forward = new Vector3 (_gtargetdirection.x, 0, _gtargetdirection.z).normalized;
		Vector3 ballEuelAngels = ball.transform.eulerAngles;
		ball.transform.eulerAngles = new Vector3 (0, ballEuelAngels.y, ballEuelAngels.z);
		this.targetAngel = new Vector3 (354, ballEuelAngels.y, ballEuelAngels.z);
		// The spot is in the ball's own frame: 0.25 to the right, 1.6 up and 5.8 behind.
		this.targetPos = ball.transform.TransformPoint (0.25f, 1.6f, -5.8f);
		_eventManager.SetEuelerAngel (ball.transform.eulerAngles);
		StartCoroutine( ResetCamera(this.transform.position,this.transform.eulerAngles));
	}
	// Stores half the value passed in.
	public void CameraSpeed(float cameraSpeed)
	{
		this.mCameraSpeed = cameraSpeed /2.0f;
	}
	public IEnumerator ResetCamera(Vector3 startPos,Vector3 startAngel)
	{
		float startTime = Time.time;
		// A kick takes the camera off the ball and ends the ease.
		while (this.transform.position!=this.targetPos && this.transform.parent!=null) {
			// The Lerp factor is seconds elapsed, so after one second it reaches 1 and lands
			// exactly on the target. Each frame also starts from the current position, so the
			// camera closes in faster than linearly.
			this.transform.position=Vector3.Lerp(this.transform.position, targetPos, Time.time - startTime);
			this.transform.eulerAngles=Vector3.Lerp(this.transform.eulerAngles, targetAngel, Time.time - startTime);
			yield return new WaitForEndOfFrame();
		}

		
	}

	public void SetCameraObjPos(Vector3 pos)
	{
		// Shifts the camera object 15 units along z for every 25 of distance above 25: distance 50
		// gives +15, 25 gives 0.
		float additionZ = 15 * (this._gameManager.GetDistanceValue () - 25) / 25;
		Vector3 cameraObjPos = this._cameraObject.transform.position;
		cameraObjPos.z = pos.z + additionZ;
		this._cameraObject.transform.position = cameraObjPos;
	}

}
