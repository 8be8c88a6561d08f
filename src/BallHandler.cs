/*
 * Tracks the ball in play and replaces it after each shot. In Training mode, Update holds the
 * ball's z at the game manager's distance while the mouse is held. GenerateBall first runs the
 * end-of-shot updates for the current mode and stops on game over. Otherwise it destroys the old
 * ball, spawns a new one at pos, re-parents the camera and stand to it and resets input. The
 * current mode then moves and aims the ball, and the selected ball type is applied. GetCurveAngel
 * measures against the spawn point and target vector recorded there.
 */
using UnityEngine;
using System.Collections.Generic;
public class BallHandler : MonoBehaviour {

	public GameObject[] ballPrefab;
	public GameObject _ballStand;
	public GameObject target;
	private Vector3 pos;
	private GameManager _gameManager;
	private GUIManager _guimanager;
	private GameObject mgBall;
	private Rect mrsliderRect;
	private InputManager inputManager;
	private  CameraMovement _cameraMovement;
	private Vector3 initialVector;
	private Vector3 initialBallPos;
	private BallSelectionManager ballSelectionmanager;
	public List<GameObject> ring=new List<GameObject>();


	void Start () {
		ballSelectionmanager = BallSelectionManager.GetInstance ();
		// Default spawn point. GenerateBall places each new ball here before any mode moves it;
		// SetballPos, setPosition, Home and the training drag all overwrite it.
		pos = new Vector3(-4,-18.57f, 90);
		this._gameManager=GameObject.Find("GameManager").GetComponent("GameManager") as GameManager;
		this.inputManager = GameObject.Find ("GameManager").GetComponent ("InputManager") as InputManager;
		this._guimanager=GameObject.Find("GameManager").GetComponent("GUIManager") as GUIManager;
		this._cameraMovement=GameObject.Find ("Main Camera").GetComponent<CameraMovement> ();
		mgBall=this.inputManager.GetRefOfBall();
		this.mrsliderRect=new Rect(275,42, 18,394);
		// Reference direction from spawn to target; GetCurveAngel compares the shot's direction
		// with it.
		this.initialVector = this.target.transform.position - pos;
		this.initialBallPos = new Vector3 (-4, -18.57f, 75);

		// Paired with the removal in OnDestroy, so the static event keeps no handler for a
		// destroyed handler object.
		EventManager.Home += new EventManager.GameEvent(Home);
		}

	void OnDestroy () {
		EventManager.Home -= new EventManager.GameEvent(Home);
	}
	
	void Update () {
		// The ball follows the distance setting only when all four hold: the button is down, no
		// rotation input is active, no swing is being captured, and the mode is Training.
		if(Input.GetMouseButton(0)&&!this.inputManager.GetRotationCondition()&&inputManager.GetInputStatus()!=InputManager.InputStatus.capturingSwing&&this._gameManager.GetGameMode()==GameManager.GameMode.Training)
		{
			this.pos=mgBall.transform.position;
			// Because pos itself is overwritten, the next ball spawned in training keeps this
			// distance too.
			this.pos.z=_gameManager.GetDistanceValue();
			mgBall.transform.position=this.pos;
			this._cameraMovement.ChangeCameraDirection(mgBall);
		}

	}

	public void UpdateTexture()
	{
		// Applies the texture and flight values of the first selected ball type and stops there;
		// if none is selected, the ball keeps its current look and parameters.
		for (int i=0; i<ballSelectionmanager._ballType.Length;i++) {
			if (ballSelectionmanager._ballType[i].isSelected) {
				inputManager.GetRefOfBall().transform.GetChild (0).renderer.material.SetTexture ("_MainTex", ballSelectionmanager._ballType [i].ballTexture);
				inputManager.SetBallParameter(ballSelectionmanager._ballType [i].speedInAir, ballSelectionmanager._ballType [i].windResistance, ballSelectionmanager._ballType [i].SwingAngel);
				break;
			}
		}
	}
	public void GenerateBall(Camera camera,GameObject ball)
	{

		// The sudden-death ball and target refresh runs before the game-over check, so it happens
		// even on the shot that ends the game.
		if (_gameManager.GetGameMode () == GameManager.GameMode.SuddenDeath) {
			SuddenDeath suddenDeath=SuddenDeath.instance;
			suddenDeath.UpdateBall();
			StartCoroutine(suddenDeath.DestroyTarget(suddenDeath.GetTargetCloneLocalScale()));
			suddenDeath.GeneRateTarget();
		}
		// On game over no new ball is made. Only the skill-shot assets are cleared, and the early
		// return also skips UpdateTexture.
		if (this._gameManager.ChkGameOverCondition()) {
			SetSkillShotsLevelAssets();
			return;
		} else {
				if (_gameManager.GetGameMode () == GameManager.GameMode.SkillShots) {
						LevelHandler levelHandler = LevelHandler.instance;
						levelHandler.IncreaseWindEffect ();
					if (_gameManager.GetCategory () == GameManager.Category.ThroughRings) {
						// The taunt appears only when the level check passes while the game
						// manager's index is 0.
						if (levelHandler.ChKLevelCompletion () && _gameManager.GetIndex () == 0) {
							InstructionManager instructionManager = InstructionManager.GetInstance ();
							instructionManager.GenerateInstruction (InstructionManager.ImotionType.happy, "THATS JUST A FLUKE, DO IT TWICE \n AND PROVE ME", true);

						}
						for (var i=0; i<levelHandler._arrLevelAssetHandlers.Length; i++) {
							LevelAssetHandler levelAssetHandler = levelHandler._arrLevelAssetHandlers [i].GetComponent<LevelAssetHandler> ();
							levelAssetHandler.SetAssetCleared (true);
						}
					}

					// Shows again the rings hidden during the shot, skipping any that were
					// destroyed, then empties the list so the next shot starts with none recorded.
					for (int i=0; i<this.ring.Count; i++) {
							if (this.ring [i] != null) {
									this.ring [i].GetComponent<MeshRenderer> ().enabled = true;
							}
					}
					ring.Clear ();
				}

				//destroys current ball
				Destroy (ball); 
				//generates another ball
				ball = Instantiate (ballPrefab [0]) as GameObject;
				// initialBallPos and initialVector come from pos before the mode blocks below move
				// the ball, so curve angles are measured from that point.
				this.mgBall = ball;
				EventManager.ActiveObjects.Add (ball);
				mgBall.transform.position = pos;
				this.initialBallPos = this.mgBall.transform.position;
				this.initialVector = this.target.transform.position - this.mgBall.transform.position;
				inputManager.SetBallRef (ball);
				//attach the camera to the ball

				camera.transform.parent = ball.transform;
				_ballStand.transform.parent = ball.transform;
				_ballStand.transform.localPosition = new Vector3 (0.02f, -1.28f, 0.2f);
				_ballStand.transform.eulerAngles = new Vector3 (270, 0, 0);
				camera.transform.eulerAngles = new Vector3 (354.0f, 0f, 0f);
				inputManager.ResetVelocity ();
				inputManager.inputStatus = InputManager.InputStatus.idle;
				camera.enabled = true;
				// Both setters invert their argument: false here turns target following on and
				// true turns the slow rotation off.
				this._cameraMovement.SetMoveCondition (false);
				this._cameraMovement.SetRotateCondition (true);
				if (_gameManager.GetGameMode () == GameManager.GameMode.ClockShowDown) {
						TimeAttack timeAttack = TimeAttack.instance;
						timeAttack.SetHittedStatus (TimeAttack.HittedStatus.notHitted);
						if (TimeAttackScreenGUIItemsManager.instance != null) {
								timeAttack.ChangeTimerCondition (false);
						}

						if (timeAttack.GetFlashingZoneCondition () == true) {
								timeAttack.ActivateFlashingZone (true);
						}
						// The round-up move and wind change happen before the ball is placed, so
						// GetBallPos below returns the new round's position.
						if (timeAttack.ChkRoundComdition ()) {
								PopUpManager.instance.CreatePopUp (PopUpType.roundUp);
								timeAttack.ChangeBallPosition ();
								timeAttack.SetRoundUpCondition (false);
								timeAttack.ChangeWindDirection ();
								if (TimeAttackScreenGUIItemsManager.instance != null) {
										TimeAttackScreenGUIItemsManager.instance.isActivate = true;
								}
						}
						ball.transform.position = timeAttack.GetBallPos ();
						this._cameraMovement.ChangeCameraDirection (ball);
						if (GuiTextManager.instance != null) {
								GuiTextManager.instance.UpdateText ();
						}
			
				}
				if (_gameManager.GetGameMode () == GameManager.GameMode.Training) {
						this._cameraMovement.ChangeCameraDirection (ball);
				}
				if (_gameManager.GetGameMode () == GameManager.GameMode.SuddenDeath) {
						SuddenDeath _suddendeath = SuddenDeath.instance;
			
						ball.transform.position = _suddendeath.ChangeBallPos ();
						this._cameraMovement.ChangeCameraDirection (ball);
						ParticleEffectManager.instance.GenerateParticle (ParticleEffectType.powerUpParticle, ball.transform.position);

						if (GuiTextManager.instance != null) {
								GuiTextManager.instance.UpdateText ();
						}

				}
				if (_gameManager.GetGameMode () == GameManager.GameMode.SkillShots) {
						SkillShots _skillShots = SkillShots.instance;
						LevelHandler levelHandler = LevelHandler.instance;
						_skillShots.ChangeballPosition ();
						Vector3 skillShotBallPos = levelHandler.GetBallPos ();
						// Keeps the ball's spawn height and takes only x and z from the level.
						skillShotBallPos.y = mgBall.transform.position.y;
						mgBall.transform.position = skillShotBallPos;
						this._cameraMovement.ChangeCameraDirection (ball);
						if (levelHandler.getTimerCondition () == false) {
								levelHandler.ChangeTimerCondition (false);
				
						}
			
						if (_gameManager.GetCategory () == GameManager.Category.NoSwingStorm) {
								if (levelHandler.ChkRaondomiseCondition ()) {
										_skillShots.ChangePosInZone ();
								}
								if (PoleMovementRotation.instance) {
										PoleMovementRotation.instance.ReSet ();
								}
						}
				
						if (GuiTextManager.instance != null) {
								GuiTextManager.instance.UpdateText ();
						}
				}
				_gameManager.ChangePoleColor(true);
		
		}
		UpdateTexture ();
		
	}
	public void SetSkillShotsLevelAssets()
	{
		if (_gameManager.GetGameMode () == GameManager.GameMode.SkillShots) {
				LevelHandler levelHandler = LevelHandler.instance;
				if(levelHandler.GetGameOverParameter()==LevelHandler.GameOverParameter.outBoundary)
				{
					for(int i=0; i<levelHandler._arrLevelAssetHandlers.Length;i++)
					{
						LevelAssetHandler assetHandlers=levelHandler._arrLevelAssetHandlers[i].GetComponent<LevelAssetHandler>();
						assetHandlers.SetAssetCleared(true);
					}
				}
		}
		
	}
	public void SetballPos(Vector3 modfPos)
	{
		this.pos=modfPos;
	}
	public int GetDistOfBall()
	{
		// Distance on z from the time-attack ball spot to the target, truncated toward zero;
		// target z 90 and ball z 62.5 give 27.
		return (int)(target.transform.position.z - TimeAttack.instance.GetBallPos().z);
	}
	public int GetCurveAngel(Vector3 finalballpos)
	{
		Vector3 finalballvector = finalballpos - this.initialBallPos;
		finalballvector.y = this.initialVector.y;
		// Setting y to the initial vector's y levels the two vectors before comparing. Say the
		// initial vector is (0,0,15) and the ball ends 5 to the side and 15 ahead: the angle is
		// about 18.4, returned as 18. Left and right curves give the same unsigned value.
		return (int)Vector3.Angle (initialVector, finalballvector);
	}
	public void setPosition()
	{
		this.pos=new Vector3 (-4, -18.57f, 90);
	}
	/// <summary>
	/// Going home restores the default spawn so the next ball starts from it.
	/// </summary>
	void Home()
	{
		this.pos=new Vector3 (-4, -18.57f, 90);
	}
}
