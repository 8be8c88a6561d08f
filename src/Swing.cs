/*
 * Bends the ball's flight sideways toward the swing target that InputManager accumulates, finding
 * the manager on the object named GameManager and clearing its target in Start.
 */
using UnityEngine;

public class Swing : MonoBehaviour
{
    InputManager _inputManager;
    GameObject ball;
    // Use this for initialization
    void Start()
    {
        _inputManager = GameObject.Find("GameManager").GetComponent<InputManager>();
        _inputManager.ReSetTargetSwing();
        ball = _inputManager.GetRefOfBall();
    }

    // Update is called once per frame
    float currentSwing;
    void Update()
    {
        currentSwing = Mathf.MoveTowards(currentSwing, _inputManager.GetTargetSwing(), Time.deltaTime);

        if (Mathf.Abs(currentSwing) < Mathf.Abs(_inputManager.GetTargetSwing()))
        {
            Vector3 v = ball.rigidbody.velocity;
            v.y = 0;
            // Rotating the flat velocity 90 degrees about up gives its sideways direction; y is
            // restored afterwards.
            Vector3 push = Quaternion.AngleAxis(90, Vector3.up) * v;
            push = currentSwing * push.normalized;

            v += push;
            v.y = ball.rigidbody.velocity.y;
            ball.rigidbody.velocity = v;
        }
    }
}
