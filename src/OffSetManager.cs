/*
 * Scrolls a material's main texture by adding fixed per-frame speeds to an offset that starts at
 * zero in Start, so the scroll rate follows the frame rate.
 */
using UnityEngine;

public class OffSetManager : MonoBehaviour
{
    public float _fSpeedX;
    public float _fSpeedY;

    float mfXoffset;
    float mfYoffset;

    public Material _mMyMaterial;
    public OffSetManager ()
    {
    }
    // Use this for initialization
    void Start()
    {

        _mMyMaterial.mainTextureOffset = new Vector2(0, 0);

    }

    // Update is called once per frame
    void Update()
    {
        mfXoffset = mfXoffset + _fSpeedX;
        mfYoffset = mfYoffset + _fSpeedY;
        _mMyMaterial.mainTextureOffset = new Vector2(mfXoffset, mfYoffset);

    }
}
