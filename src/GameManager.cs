using UnityEngine;

/// <summary>
/// The game's settings (mode, category, level index), whether a game is on, device storage of
/// settings, the game-over check per mode and the pole colour. Lives on "GameManager".
/// </summary>
public class GameManager : MonoBehaviour {
	public enum GameMode {
		Training,
		ClockShowDown,
		SuddenDeath,
		SkillShots
	}
	public enum Category {
		ThroughRings,
		NoSwingStorm
	}
	/// <summary>True while a game is played: set by GameStart, cleared by GameOver and Home.</summary>
	public bool startGame;
	public GameMode _gameMode;
	public Category _category;
	public int _index;
	/// <summary>Objects whose renderers colour the poles.</summary>
	public GameObject[] _poles;
	public Color _normalColor = Color.white;
	public Color _hitColor = Color.red;

	void Start () {
		EventManager.GameStart += new EventManager.GameEvent (GameStart);
		EventManager.GameOver += new EventManager.GameEvent (GameOver);
		EventManager.Home += new EventManager.GameEvent (Home);
	}

	void OnDestroy () {
		EventManager.GameStart -= new EventManager.GameEvent (GameStart);
		EventManager.GameOver -= new EventManager.GameEvent (GameOver);
		EventManager.Home -= new EventManager.GameEvent (Home);
	}

	public GameMode GetGameMode () {
		return _gameMode;
	}

	public Category GetCategory () {
		return _category;
	}

	public int GetIndex () {
		return _index;
	}

	/// <summary>The z the practice ball is pulled to.</summary>
	public float GetDistanceValue () {
		return Practice.instance.GetDistanceToincrease ();
	}

	/// <summary>
	/// isGet: the value stored under key, or value when none is stored. Otherwise stores value and
	/// returns it.
	/// </summary>
	public float UpdateFloatDataInDevice (string key, float value, bool isGet) {
		if (isGet) {
			return PlayerPrefs.HasKey (key) ? PlayerPrefs.GetFloat (key) : value;
		}
		PlayerPrefs.SetFloat (key, value);
		PlayerPrefs.Save ();
		return value;
	}

	/// <summary>
	/// Training never ends; ClockShowDown ends when the time is out, SuddenDeath when the balls
	/// are used up, SkillShots when the level reports a game-over reason. The first true while a
	/// game is on raises GameOver.
	/// </summary>
	public bool ChkGameOverCondition () {
		bool isOver = false;
		switch (_gameMode) {
		case GameMode.ClockShowDown:
			isOver = TimeAttack.instance.GetTimeLeft () <= 0f;
			break;
		case GameMode.SuddenDeath:
			isOver = SuddenDeath.instance.GetBallsLeft () <= 0;
			break;
		case GameMode.SkillShots:
			isOver = LevelHandler.instance.GetGameOverParameter () != LevelHandler.GameOverParameter.none;
			break;
		}
		if (isOver && startGame) {
			EventManager.RaiseGameOver ();
		}
		return isOver;
	}

	/// <summary>Paints the poles in the normal colour, or the hit colour when isNormal is false.</summary>
	public void ChangePoleColor (bool isNormal) {
		for (int i = 0; i < _poles.Length; i++) {
			_poles [i].renderer.material.color = isNormal ? _normalColor : _hitColor;
		}
	}

	void GameStart () {
		startGame = true;
	}

	void GameOver () {
		startGame = false;
	}

	void Home () {
		startGame = false;
	}
}
