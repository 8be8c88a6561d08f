/*
 * Floating score text. It first grows its font to initialTargetFontSize, waits half a second, then
 * drifts to targetPos while shrinking, and finally destroys itself and refreshes the GUI text. In
 * clock and sudden-death modes the text is set to "+" plus the shot score; skill shots keep the
 * text it already has.
 */
using UnityEngine;
using System.Collections;

public class ScoreIncreaser : MonoBehaviour {
	private GUIText scoringtext;
	private GameManager gameManager;
	public Vector3 targetPos;
	private float shrinkStep;
	public bool isTriger;
	private float startTime;
	public int targetfontsize=46;
	public float initialTargetFontSize=100;
	void Start () {
		gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		scoringtext = gameObject.GetComponent<GUIText>();
		switch(gameManager.GetGameMode())
		{
		case GameManager.GameMode.ClockShowDown:
			scoringtext.text="+"+ScoreManager.instance.GetCurrentShotScore().ToString();
			break;
		case GameManager.GameMode.SuddenDeath:
			scoringtext.text="+"+ScoreManager.instance.GetCurrentShotScore().ToString();
			break;
		case GameManager.GameMode.SkillShots:
			break;
		}

		 StartCoroutine(InitialAnimation());
	}
	
	void Update () {
		// Clearing isTriger makes the move start only once, half a second after the grow animation
		// ends.
		if (isTriger && ((Time.time - startTime) > 0.5f)) {
			StartCoroutine (TextAnimation ());
			isTriger=false;
		}
	}

	IEnumerator TextAnimation()
	{
		while (transform.position != targetPos) {
			transform.position= Vector3.MoveTowards(transform.position, targetPos, 1.0f*Time.deltaTime);	
			// The shrink grows by 2 each frame. From 100 the font goes 98, 94, 88, 80, 70, 58, 44
			// and then stops, so it can end below targetfontsize.
			shrinkStep+=2;
			if(scoringtext.fontSize>targetfontsize)
			{
				scoringtext.fontSize=scoringtext.fontSize-(int)shrinkStep;
			}

			yield return new WaitForEndOfFrame();
		}
		Destroy (gameObject);
		GuiTextManager.instance.UpdateText();
	}

	IEnumerator InitialAnimation()
	{
		float fontSize=scoringtext.fontSize;
		while (fontSize<initialTargetFontSize) {
			// Grows 10 points per frame, capped at the target.
			fontSize=Mathf.MoveTowards(fontSize, initialTargetFontSize ,10);
			scoringtext.fontSize=(int)fontSize;
			yield return new WaitForEndOfFrame();
		}
		isTriger = true;
		startTime = Time.time;
	}
}
