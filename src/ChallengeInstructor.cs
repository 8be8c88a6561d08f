/*
 * On start, spawns a copy of the instruction screen prefab at the prefab's position and hands it
 * the instruction text.
 */
using UnityEngine;
 
 public class ChallengeInstructor : MonoBehaviour {
 
	public GameObject _instructionScreen;

	GameObject mInstruction;
	public string _instructionText = "Write insctruction here";
	void Start () {
		mInstruction = (GameObject)Instantiate(_instructionScreen, _instructionScreen.transform.position, Quaternion.identity);
		mInstruction.GetComponent<SetChallengeText>().SetText( _instructionText);
	}
	
}
