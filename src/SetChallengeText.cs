/*
 * Shows an instruction string on the assigned GUIText when SetText is called.
 */
using UnityEngine;

public class SetChallengeText : MonoBehaviour
{
    public GUIText _instructionGUIText;

    public SetChallengeText ()
    {
    }
    void Start()
    {
      
    }

    public void SetText(string msInstruction)
    {
        _instructionGUIText.text = msInstruction;
    }
}
