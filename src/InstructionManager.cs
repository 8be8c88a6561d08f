using UnityEngine;

/// <summary>
/// Shows the challenge instruction screen with a message and a face.
/// </summary>
public class InstructionManager : MonoBehaviour {
	public enum ImotionType {
		happy
	}
	private static InstructionManager instance;
	/// <summary>Prefab with SetChallengeText and one face child per ImotionType, named after it.</summary>
	public GameObject _instructionScreen;
	/// <summary>Seconds an auto-hidden instruction stays.</summary>
	public float _hideDelay = 3f;

	void Awake () {
		instance = this;
	}

	public static InstructionManager GetInstance () {
		return instance;
	}

	/// <summary>A copy of the instruction screen with text and the face of type shown.</summary>
	public void GenerateInstruction (ImotionType type, string text, bool autoHide) {
		GameObject instruction = Instantiate (_instructionScreen) as GameObject;
		instruction.GetComponent<SetChallengeText> ().SetText (text);
		foreach (Transform child in instruction.transform) {
			if (child.name == type.ToString ()) {
				child.gameObject.SetActive (true);
			}
		}
		if (autoHide) {
			Destroy (instruction, _hideDelay);
		}
	}
}
