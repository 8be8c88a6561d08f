/*
 * Spawns one ProjectileObj at this position, `time` seconds after the InputManager status becomes
 * capturingSwing. mbProjectileStarted lets this happen once per swing and is cleared when the
 * status changes, so the next swing can spawn again.
 */
using UnityEngine;
using System.Collections;

public class CreateProjectile : MonoBehaviour
{
    public GameObject ProjectileObj;
    public float time;
    private InputManager _inputManager;
    private bool mbProjectileStarted;
    void Start()
    {
        _inputManager = GameObject.Find("GameManager").GetComponent<InputManager>();
    }

    // Update is called once per frame
    void Update()
    {
        if (_inputManager.GetInputStatus() == InputManager.InputStatus.capturingSwing)
        {
            if (!mbProjectileStarted)
            {
                mbProjectileStarted = true;
                StartCoroutine(createProjectile());
            }
        }
        else
        {
            mbProjectileStarted = false;
        }
    }

    IEnumerator createProjectile()
    {
        yield return new WaitForSeconds(time);
        // Spawns even if the swing ended during the wait.
        Instantiate(ProjectileObj, transform.position, Quaternion.identity);

    }
}
