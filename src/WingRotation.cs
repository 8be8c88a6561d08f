using UnityEngine;

/// <summary>
/// Spins _wing about world forward at rotationSpeed per second.
/// </summary>
public class WingRotation : MonoBehaviour
{
    public GameObject _wing;
    public float rotationSpeed;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        _wing.transform.RotateAround(Vector3.forward, rotationSpeed * Time.deltaTime);
    }
}
