/*
 * Shows the listed objects on screens whose shorter side exceeds 320 pixels and hides them
 * otherwise, once at Start and again whenever ChangeQuality is called.
 */
using UnityEngine;

public class QuqlityHandler : MonoBehaviour
{
    public GameObject[] _gActivateObject;

    // Use this for initialization
    void Start()
    {
        ChangeQuality();

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ChangeQuality()
    {

        for (int i = 0; i < _gActivateObject.Length; i++)
        {
            float _sHeight;

            // Example: 320x480 gives 320, which is not above 320, so the objects are hidden.
            if (Screen.height > Screen.width)
            {
                _sHeight = Screen.width;
            }
            else
            {
                _sHeight = Screen.height;
            }
            if (_sHeight > 320)
            {
                _gActivateObject[i].SetActive(true);
            }
            else
            {
                _gActivateObject[i].SetActive(false);
            }
        }
    }

}
