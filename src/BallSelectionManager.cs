using UnityEngine;

/// <summary>
/// One ball of the shop: its look and flight values (applied by BallHandler.UpdateTexture).
/// </summary>
[System.Serializable]
public class BallType {
	public bool isSelected;
	public Texture ballTexture;
	public float speedInAir;
	public float windResistance;
	/// <summary>Becomes InputManager's swing sensitivity.</summary>
	public float SwingAngel;
}

/// <summary>
/// The balls to choose from; the first one marked selected is played.
/// </summary>
public class BallSelectionManager : MonoBehaviour {
	private static BallSelectionManager instance;
	public BallType[] _ballType;

	void Awake () {
		instance = this;
	}

	public static BallSelectionManager GetInstance () {
		return instance;
	}
}
