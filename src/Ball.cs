using UnityEngine;

/// <summary>
/// Serialized so it can be set in the inspector.
/// </summary>
[System.Serializable]
public class BallProperty
{
    public PowerUpType _powerType;
}
   

/// <summary>
/// Carries the power-up type of this ball.
/// </summary>
public class Ball : MonoBehaviour {
    public BallProperty _ballProperty;
    // Use this for initialization
    void Start () {
    
    }
    
    // Update is called once per frame
    void Update () {
    
    }
}
