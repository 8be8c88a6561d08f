using UnityEngine;

/// <summary>
/// One on-screen text and what it shows.
/// </summary>
[System.Serializable]
public class GuiTextItem {
	public TextType _textType;
	public GUIText _guiText;
}

/// <summary>
/// Writes the score, timer and multiplier texts from their sources.
/// </summary>
public class GuiTextManager : MonoBehaviour {
	public static GuiTextManager instance;
	public GuiTextItem[] _guiTextItems;

	void Awake () {
		instance = this;
	}

	/// <summary>
	/// score: the current shot's score; timer: TimeAttack's whole seconds left; multiplier: the
	/// sudden-death power ("x1" when none). A text whose source is not in the scene is left as is.
	/// </summary>
	public void UpdateText () {
		for (int i = 0; i < _guiTextItems.Length; i++) {
			GUIText guiText = _guiTextItems [i]._guiText;
			switch (_guiTextItems [i]._textType) {
			case TextType.score:
				if (ScoreManager.instance != null) {
					guiText.text = ScoreManager.instance.GetCurrentShotScore ().ToString ();
				}
				break;
			case TextType.timer:
				if (TimeAttack.instance != null) {
					guiText.text = ((int)TimeAttack.instance.GetTimeLeft ()).ToString ();
				}
				break;
			case TextType.multiplier:
				if (SuddenDeath.instance != null) {
					guiText.text = "x" + SuddenDeath.instance.GetMultiplier ();
				}
				break;
			}
		}
	}
}
