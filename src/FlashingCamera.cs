using UnityEngine;

/// <summary>
/// Every _WatingTime seconds, activates a random camera and turns off the last one.
/// </summary>
public class FlashingCamera : MonoBehaviour
{
    public GameObject[] cameraObj;
    public float _WatingTime;
    float startTime;
    int currentCam;
    int prevCam;
    // Use this for initialization
    void Start()
    {
        startTime = Time.time;
    }

    // Update is called once per frame
    void Update()
    {
        if (Time.time - startTime >= _WatingTime)
        {
            prevCam = currentCam;
            // The previous camera goes off first, so a repeated index leaves that camera on.
            currentCam = UnityEngine.Random.Range(0, cameraObj.Length);
            cameraObj[prevCam].SetActive(false);
            cameraObj[currentCam].SetActive(true);
            startTime = Time.time;
        }
    }
}
