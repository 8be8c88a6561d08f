/*
 * Turns pointer input into ball throws, ball rotation and sideways swing, run as a state machine
 * in FixedUpdate that advances only while GameManager reports the game started. A press in the
 * lower half of the screen begins a flick. On release, or once the swipe passes half the screen
 * height, the swipe becomes a direction and a clamped power passed to EventManager.AddForceToball,
 * and later horizontal drags build the swing target that Swing reads. Pause and Resume arrive
 * through static EventManager events subscribed in Start and removed in OnDestroy. Wind set by
 * SetWindEffect bends the ball's velocity every physics step.
 */
using UnityEngine;

public class InputManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so GetInstance returns the most recently awakened InputManager, or null
    /// before any has awakened.
    /// </summary>
    private static InputManager instance = null;
    public InputStatus inputStatus;
    #region variable
    public Camera camera;
    Vector3 mvtouchStartPos = new Vector3();
    Vector3 mvtouchEndPos = new Vector3();
    Vector3 mvmoveTouchStart = new Vector3();
    Vector3 mvmoveTouchEnd = new Vector3();
    public GameObject _gball;
    public int _iballDetectingRange = 0;
    public bool isSwing = true;
    public bool mbisDetactBall = false;
    public bool isRotation = true;
    public GameObject Target;
    #endregion
    #region private non-monobehaviour variable
    float mfswipeValue = new float();
    Vector3 mvballDirection = new Vector3();
    Vector3 LateralVelocity = new Vector3();
    Vector3 swingVelocity = new Vector3();
    float mfStartTime;
    Vector3 mvballThrowDir = new Vector3();
    #endregion
    #region enums

    /// <summary>
    /// States of the FixedUpdate machine; idle waits for a press, and capturingSwing follows a
    /// successful throw.
    /// </summary>
    public enum InputStatus
    {

        idle,
        flicInput,
        rotationInput,
        capturingSwing,
        none

    }

    #endregion

    public GameManager _gameManager;

    public EventManager _eventmanager;
    #region default Monobehaviors
    public int _icomfortZone = 0;
    /// <summary>
    /// Wind added to the ball's x velocity per second; both reset methods set it to 0.
    /// </summary>
    private int miWindEffect;
    public Texture tex;
    private Vector3 mballVelocity;

    void Awake()
    {
        instance = this;

    }
    // Use this for initialization
    void Start()
    {
        inputStatus = InputStatus.idle;
        mrDistanceSliderRect = new Rect(275, 42, 18f, 394f);

        mrWindSliderRect = new Rect(11f, 42, 18f, 394f);

        flickSensityvity = _gameManager.UpdateFloatDataInDevice("flickvalue", flickSensityvity, true);
        swingSensitivity = _gameManager.UpdateFloatDataInDevice("swingvalue", swingSensitivity, true);

        EventManager.Pause += new EventManager.GameEvent(this.Pause);
        EventManager.Resume += new EventManager.GameEvent(this.Resume);
        EventManager.Home += new EventManager.GameEvent(this.Home);
        EventManager.ReStart += new EventManager.GameEvent(this.ReStart);

    }

    void OnDestroy()
    {
        // Removing a newly built delegate works because delegates with the same target and method
        // compare equal.
        EventManager.Pause -= new EventManager.GameEvent(this.Pause);
        EventManager.Resume -= new EventManager.GameEvent(this.Resume);
        EventManager.Home -= new EventManager.GameEvent(this.Home);
        EventManager.ReStart -= new EventManager.GameEvent(this.ReStart);
    }

    public static InputManager GetInstance()
    {
        return instance;
    }

    void FixedUpdate()
    {

        if (_gameManager.startGame)
        {
            switch (inputStatus)
            {
                case InputStatus.idle:
                    // A press exactly on the middle row starts neither mode. Example: on a
                    // 960-pixel-high screen the split is y 480, so a press at 700 rotates and one
                    // at 200 flicks.
                    if (Input.GetMouseButtonDown(0) && isRotation)
                    {
                        if (Input.mousePosition.y > Screen.height / 2)
                        {
                            inputStatus = InputStatus.rotationInput;
                        }
                        if (Input.mousePosition.y < Screen.height / 2)
                        {
                            inputStatus = InputStatus.flicInput;
                            //Track swipe time
                            mvtouchStartPos = Input.mousePosition;
                            mfStartTime = Time.time;
                        }
                    }

                    break;
                case InputStatus.flicInput:

                    //check ball detectionusing ball screen co-ordinates with mouse hold condition
                    if (Input.GetMouseButton(0))
                    {
                        // The ball counts as grabbed if the held pointer passes over it in any
                        // step of the swipe.
                        CheckBallDetection();
                    }

                    //track ball throw direction in terms of screeen co-ordinates
                    mvtouchEndPos = Input.mousePosition;
                    
                    //get magnitude of swipe while user swiping the ball 
                    mfswipeValue = (mvtouchEndPos - mvtouchStartPos).magnitude;
                  
                    //when user release the ball or swipe distance exceed the screen height
                    if (Input.GetMouseButtonUp(0) || mfswipeValue > Screen.height / 2)
                    {
                       
                        // Once a drag exceeds half the screen height it throws without waiting for
                        // release.
                        BallThrowDir();

                        // A throw needs the ball grabbed, a flat angle to the ball's right axis
                        // strictly between 30 and 150 degrees, and a positive ChkDirection;
                        // otherwise the flick returns to idle. Example: aiming perpendicular to
                        // the right axis gives 90 and passes.
                        if (mbisDetactBall && 30 < ChkAngel() && ChkAngel() < 150 && ChkDirection() > 0.0f)
                        {
                            _eventmanager.AddForceToball(_gball, GetVelocity(),mvballDirection);
                            inputStatus = InputStatus.capturingSwing;
                            mbisDetactBall = false;
                        }
                        else
                        {
                            inputStatus = InputStatus.idle;
                        }
                    }
                    break;
                case InputStatus.rotationInput:

                    if (Application.platform == RuntimePlatform.IPhonePlayer)
                    {
                        _eventmanager.RotationIos(_gball);
                    }
                    else
                    {
                        _eventmanager.Rotation(_gball);
                    }

                    if (Input.GetMouseButtonUp(0))
                    {
                        inputStatus = InputStatus.idle;
                    }

                    break;
                case InputStatus.capturingSwing:
                     
                    if (Input.GetMouseButtonDown(0))
                    {
                        mvmoveTouchStart = Input.mousePosition;
                        isCaptureSwing = true;

                        miSwingStartTime = (int)Time.time;
                    }
                    mvmoveTouchEnd = Input.mousePosition;
                    // Only rightward travel reaches the 500-pixel early end; a leftward drag waits
                    // for release.
                    float Distance = mvmoveTouchEnd.x - mvmoveTouchStart.x;

                    if (Input.GetMouseButtonUp(0)||Distance>=500)
                    {
                        if (isCaptureSwing)
                        {
                            CaptureSwing();
                            isCaptureSwing = false;
                            miSwingEndTime = (int)Time.time;
                            
                        }
                    }
                    break;
            }
        }
        // Adds miWindEffect per second to x and rescales to the old speed, so wind turns the ball
        // without speeding it up, and a resting ball stays at rest. Example: (0,0,10) with wind 5
        // and step 0.02 gives about (0.1,0,9.9995).
        if((_gball!=null))
        {
            float speed=_gball.rigidbody.velocity.magnitude;
            Vector3 windEffectVector=_gball.rigidbody.velocity;
            windEffectVector.x+=miWindEffect*Time.deltaTime;
            _gball.rigidbody.velocity=speed*windEffectVector.normalized;
        }
    }

    #endregion
    private int maxAngularVelocity;
    #region Methods
    /// <summary>
    /// Aims from the ball to the touch end projected 5.6 units from the camera, using the flat
    /// distance as the up component, so launches rise at 45 degrees. Example: 3 right and 4 ahead
    /// gives (3,5,4), normalized to about (0.42,0.71,0.57).
    /// </summary>
    private void BallThrowDir()
    {
        mfswipeValue = (mvtouchEndPos - mvtouchStartPos).magnitude;


        Vector3 _tempvTargetPos = camera.ScreenToWorldPoint(new Vector3(mvtouchEndPos.x, mvtouchEndPos.y, 5.6f));

        Vector3 _tempvBallOrg = _gball.transform.position;
        float hip = Mathf.Sqrt(((_tempvTargetPos.x - _tempvBallOrg.x) * (_tempvTargetPos.x - _tempvBallOrg.x)) + ((_tempvTargetPos.z - _tempvBallOrg.z) * (_tempvTargetPos.z - _tempvBallOrg.z)));
        mvballDirection = (new Vector3(_tempvTargetPos.x - _tempvBallOrg.x, hip, _tempvTargetPos.z - _tempvBallOrg.z));
        mvballDirection.Normalize();

    }

    /// <summary>
    /// Returns a power, not a vector: swipe pixels over 15 plus swipe speed over 2000, with speed
    /// scaled up on displays shorter than 960 pixels. Then 10 or less becomes 3, above 10 and below
    /// 15 becomes 15, and 30 or more becomes 30. Example: 300 pixels in 0.2 seconds at 960 high
    /// gives 20 + 0.75 = 20.75, which is kept as is.
    /// </summary>
    private float GetVelocity()
    {

        float swipevelocity;

        float inputmultiplayer = 1;
        float referenceHeight = 960f;

        if (Screen.currentResolution.height < referenceHeight)
        {
            inputmultiplayer = referenceHeight / Screen.currentResolution.height;
        }
        swipevelocity = (inputmultiplayer * mfswipeValue) / (Time.time - mfStartTime);

        float power = (mfswipeValue / 15f) + (swipevelocity / 2000f);

        if (power < 15 && power > 10f)
        {
            power = 15;
        }
        else if (power <= 10f)
        {
            power = 3;
        }
        else if (power >= 30)
        {
            power = 30;
        }

		return power;

    }
    /// <summary>
    /// Vector3.Angle already lies in 0 to 180, and the cast truncates to whole degrees.
    /// </summary>
    public int ChkAngel()
    {
        Vector3 _tempvTargetPos = camera.ScreenToWorldPoint(new Vector3(mvtouchEndPos.x, mvtouchEndPos.y, 5.6f));
        Vector3 _tempvBallOrg = _gball.transform.position;
        return (int)Mathf.Abs(Vector3.Angle(_gball.transform.right, new Vector3(_tempvTargetPos.x - _tempvBallOrg.x, 0, _tempvTargetPos.z - _tempvBallOrg.z)));
    }
    /// <summary>
    /// Crossing with world right leaves only target.z as the y result, so this is the world y of
    /// the swipe end minus the start, both projected 70 units out. Example: an end at y 3 and a
    /// start at y 1 return 2.
    /// </summary>
    float ChkDirection()
    {
        Vector3 v1 = camera.ScreenToWorldPoint(new Vector3(mvtouchEndPos.x, mvtouchEndPos.y, 70));
        Vector3 v2 = camera.ScreenToWorldPoint(new Vector3(mvtouchStartPos.x, mvtouchStartPos.y, 70));
        Vector3 target = new Vector3(v1.x - v2.x, 0f, v1.y - v2.y);
        return Vector3.Cross(target, Vector3.right).y;
    }
    private float SwipeSpeed()
    {
        return mfswipeValue / (Time.time - mfStartTime);
    }

    private Vector3 GetAngel()
    {
        var touchPoint = this.camera.ScreenToWorldPoint(this.mvmoveTouchEnd);
        var ballPos = this._gball.transform.position;
        return new Vector3(touchPoint.x - ballPos.x, 0f, touchPoint.z - ballPos.z);
    }
    /// <summary>
    /// Square test in pixels against the ball's screen position from Camera.main. The bounds are
    /// strict, so a range of 0 never detects. It only ever sets the flag.
    /// </summary>
    void CheckBallDetection()
    {
        if (_gball == null)
        {
            return;
        }
        Vector3 _vBall = Camera.main.WorldToScreenPoint(_gball.transform.position);
        float _fmx = Input.mousePosition.x;
        float _fmy = Input.mousePosition.y;
        if ((_fmy < (_vBall.y + _iballDetectingRange)) && (_fmy > (_vBall.y - _iballDetectingRange)) && (_fmx < (_vBall.x + _iballDetectingRange)) && (_fmx > (_vBall.x - _iballDetectingRange)))
        {
            mbisDetactBall = true;
        }


    }
    /// <summary>
    /// Kept between -0.4 and 0.4 by CaptureSwing; cleared by ReSetTargetSwing.
    /// </summary>
    public float targetSwingMag = 0.0f;
    public float flickSensityvity;
    public float swingSensitivity;
    private bool isCaptureSwing;

    private Rect mrDistanceSliderRect;

    private Rect mrWindSliderRect;
    /// <summary>
    /// Flattens the drag by copying the start y, converts both ends to world points 1 unit from the
    /// camera, and adds their distance over 7 times swingSensitivity, negated for a leftward drag.
    /// Example: 0.7 units right at sensitivity 2 adds 0.2, so two such swings reach the 0.4 cap.
    /// </summary>
    void CaptureSwing()
    {
        mvmoveTouchEnd.y = mvmoveTouchStart.y;

        var startPoint = camera.ScreenToWorldPoint(new Vector3(mvmoveTouchStart.x, mvmoveTouchStart.y, 1f));
        var endPoint = camera.ScreenToWorldPoint(new Vector3(mvmoveTouchEnd.x, mvmoveTouchEnd.y, 1f));

        if (isSwing)
        {
            float _fSwingValue = (endPoint - startPoint).magnitude / 7f;//sensitivity
            _fSwingValue *= swingSensitivity;
            if (endPoint.x < startPoint.x)
            {
                _fSwingValue = -_fSwingValue;
            }

            targetSwingMag += _fSwingValue;

            if (targetSwingMag >= 0.40f)
            {
                targetSwingMag = 0.40f;
            }
            else
            if (targetSwingMag <= -0.40f)
            {
                targetSwingMag = -0.40f;
            }


        }
    }
    public float GetTargetSwing()
    {
        return targetSwingMag;
    }
    public void ReSetTargetSwing()
    {
        targetSwingMag = 0f;
    }
    /// <summary>
    /// Sets the input status.
    /// </summary>
    /// <param name="inputstatus">Inputstatus.</param>
    public void SetInputStatus(InputStatus inputstatus)
    {
        inputStatus = inputstatus;
    }
    public InputStatus GetInputStatus()
    {
        return inputStatus;
    }
    public void ResetVelocity()
    {
        mvtouchStartPos = Vector3.zero;
        mvtouchEndPos = Vector3.zero;

        swingVelocity = new Vector3(0, 0, 0);
        LateralVelocity = new Vector3(0, 0, 0);
        miWindEffect = 0;
    }
    public void ResetSwingVelocity()
    {
        swingVelocity = new Vector3(0, 0, 0);
        LateralVelocity = new Vector3(0, 0, 0);
        miWindEffect = 0;
    }
    public GameObject GetRefOfBall()
    {
        return _gball;
    }

    public Camera GetCameraref()
    {
        return camera;
    }
    public void SetBallRef(GameObject ballRef)
    {
        _gball = ballRef;
    }
    public GameObject GetRefOfTarget()
    {
        return Target;
    }
    /// <summary>
    /// Scales the wind in integers by the ball's power-up: FireShot halves it, CannonBall zeroes
    /// it, PaperSoul adds half again, and any other type keeps the value. Example: 7 becomes 3 or
    /// 10. The ball must carry a Ball component.
    /// </summary>
    public void SetWindEffect(int x)
    {
        switch (_gball.GetComponent<Ball>()._ballProperty._powerType)
        {
            case PowerUpType.None:
                x = x;
                break;
            case PowerUpType.FireShot:
                x = x / 2;
                break;
            case PowerUpType.CannonBall:
                x = 0;
                break;
            case PowerUpType.PaperSoul:
                x = x + (x / 2);
                break;
            case PowerUpType.Stickiee:
                //x like this only
                break;
        }
        miWindEffect = x;
    }
    #endregion

    void OnGUI()
    {
       
    }

   
    public Rect ResolutionHelper(Rect rect)
    {
        float _fscaleX = Screen.width / 320f;
        float _fscaleY = Screen.height / 480f;
        return new Rect(rect.x * _fscaleX, rect.y * _fscaleY, rect.width * _fscaleX, rect.height * _fscaleY);
    }

    /// <summary>
    /// Converts the rect from GUI space, with y down from the top, to mouse space, with y up from
    /// the bottom. Rect is a struct, so the caller's copy is unchanged. Example: at 480 high, y 10
    /// with height 50 is tested from y 420.
    /// </summary>
    public bool CheckInsideRect(Rect rectToCheck)
    {
        rectToCheck.y = Screen.height - rectToCheck.y - rectToCheck.height;
        return rectToCheck.Contains(Input.mousePosition);
    }

    public void ChangeSwingCondition()
    {
        isSwing = false;
    }

    /// <summary>
    /// Saves the ball's motion, then holds it in place by making it kinematic without gravity, and
    /// disables this component so FixedUpdate stops; the events still reach it while disabled. A
    /// flick in progress falls back to idle.
    /// </summary>
    void Pause()
    {
        if (_gball == null)
        {
            return;
        }
        mballVelocity = _gball.rigidbody.velocity;
        maxAngularVelocity = (int)_gball.rigidbody.maxAngularVelocity;
        _gball.transform.rigidbody.useGravity = false;
        _gball.transform.rigidbody.isKinematic = true;
        camera.GetComponent<CameraMovement>().enabled=false;
        this.enabled = false;
        if(inputStatus==InputStatus.idle||inputStatus==InputStatus.flicInput)
            inputStatus=InputStatus.idle;
    }

    public void SetSwingCondition(bool x)
    {
        if (x)
        {
            this.isSwing = false;
        }
        else
        {
            isSwing = true;
        }
    }
    /// <summary>
    /// Gravity returns only when a state other than idle was kept, so a ball paused before a throw
    /// resumes without it.
    /// </summary>
    void Resume()
    {
        if (_gball == null)
        {
            return;
        }
        this.enabled = true;
            
        if (inputStatus!= InputStatus.idle)
        {
            _gball.transform.rigidbody.useGravity = true;
        }
        _gball.transform.rigidbody.isKinematic = false;
        _gball.rigidbody.velocity = mballVelocity;
        _gball.rigidbody.maxAngularVelocity = maxAngularVelocity;
        camera.GetComponent<CameraMovement>().enabled = true;
    }
    void Home()
    {
        camera.transform.position = new Vector3(-3.94f, -18.0975f, 93.608f);
        camera.transform.rotation = new Quaternion(0, 0, 0, 0);
        camera.transform.eulerAngles = new Vector3(354f, 0f, 0f);

    }
    void ReStart()
    {

    }
    public void SetRotationCondition(bool x)
    {
        isRotation = x;
    }

    public bool GetRotationCondition()
    {
        return isRotation;
    }

	/// <summary>
	/// Only a positive x changes the flick sensitivity, stored as ten times x. Both values are then
	/// saved under the same keys Start passes.
	/// </summary>
	public void Setsensityvity(float x,float y)
	{
		if (x > 0) {
			flickSensityvity = 10 * x;
		}
	    _gameManager.UpdateFloatDataInDevice("flickvalue",flickSensityvity,false);
	    _gameManager.UpdateFloatDataInDevice("swingvalue",swingSensitivity,false);
	}
	
	#region
	
	public int _ballSpeed;
	public int _windRsistance;
    private int miSwingStartTime;
    private int miSwingEndTime;

	/// <summary>
	/// Speed and wind resistance are truncated to int; the swing angle becomes the multiplier
	/// CaptureSwing applies.
	/// </summary>
	public void  SetBallParameter (float ballSpeed,float windResistance,float swingAngel)
    {
        _ballSpeed=(int)ballSpeed;
        _windRsistance=(int)windResistance;
        swingSensitivity=swingAngel;
    }

	
	#endregion
    
}
