using UnityEngine;

/// <summary>
/// Marks the object that carries the game's GUI; BallHandler only looks it up by type.
/// </summary>
public class GUIManager : MonoBehaviour {
}
