using UnityEngine;

/// <summary>
/// Holds a social score key set in the inspector.
/// </summary>
public class OnLineStats : MonoBehaviour {
    
    public string _socialScoreKey;
    // Use this for initialization
    void Start () {
    
        
    
    }
    
    // Update is called once per frame
    void Update () {
    
    }
    
}
