/*
 * Checks every half second whether the particle system or any of its children is still alive. Once
 * none is, the object is destroyed unless OnlyDeactivate is set, and polling stops either way.
 */
using UnityEngine;
using System.Collections;


// Automatically destroys the particle system when it stops emitting
[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoDestructShuriken : MonoBehaviour
{
    public bool OnlyDeactivate;

    void OnEnable()
    {
        // Starting in OnEnable restarts the check each time the object is enabled again.
        StartCoroutine("CheckIfAlive");
    }

    IEnumerator CheckIfAlive()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.5f);
            if (!particleSystem.IsAlive(true))
            {
                if (!OnlyDeactivate)
                    GameObject.Destroy(gameObject);

                break;
            }
        }
    }
}
