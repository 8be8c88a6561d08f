/*
 * Keeps this object at the same offset from the ball that InputManager returns, captured at start,
 * and destroys itself once the ball is gone. It copies the ball's rotation once and does not
 * follow later turns.
 */
using UnityEngine;

public class BallFollowParticle : MonoBehaviour {
    
    GameObject target;
    
    public Vector3 localPos;
    
    Vector3 refDir;
    
    InputManager _inputManager;
    // Use this for initialization
    void Start () {
    
        _inputManager = GameObject.Find("GameManager").GetComponent<InputManager>();

        target = _inputManager.GetRefOfBall();
        
        transform.rotation = target.transform.rotation;
        transform.parent = target.transform;
        // Setting the parent and then clearing it leaves the object with no parent, so it moves
        // only through Update.
        transform.parent = null;
        refDir = target.transform.position - transform.position;
    }
    
    // Update is called once per frame
    void Update () {
        if (target != null)
        {    
            transform.position = target.transform.position - refDir;
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
