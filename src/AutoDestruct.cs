using UnityEngine;
using System.Collections;

/// <summary>
/// Destroys its object after `time` seconds; it can also fade the alpha.
/// </summary>
public class AutoDestruct : MonoBehaviour
{
    public float time;
    public bool isAlpha;
    /// <summary>
    /// Refers to the last instance that woke.
    /// </summary>
    public static AutoDestruct instance = null;

    void Awake()
    {
        instance = this;
    }
	// Use this for initialization
	void Start () {
        StartCoroutine(AutoDestroy());
	}
	// Update is called once per frame
	void Update () {
        if (isAlpha == true)
        {
            Color col = renderer.material.color;
            // Fades from full to none over `time`, when the object goes.
            col.a -= Time.deltaTime / time;
            renderer.material.color = col;
        }
    }

    IEnumerator AutoDestroy()
    {
        yield return new WaitForSeconds(time);
        Destroy(gameObject);
    }
    /// <summary>
    ///Set Color of the bar
    /// </summary>
    /// <param name="r">Red channel value between 0 to 1</param>
    /// <param name="g">Green channel value between 0 to 1</param>
    /// <param name="b">Blue channel value between 0 to 1</param>
    /// <param name="a">Alpha value between 0 to 1</param>
    public void SetColor(float r,float g,float b,float a)
    {
        renderer.material.SetColor("_TintColor", new Color(r, g, b, a));
    }
}
