/*
 * Scrolls a material's texture offset in steps. The X offset sweeps from 0 to just past 1, then
 * the Y offset climbs about a quarter, then X sweeps again. Once Y has passed 1 it wraps to 0.
 * Update uses two flags to hand control back and forth and writes both offsets to the material
 * every frame. The two coroutines form a separate chain: it moves X by repeatCycle and Y by 0.25
 * in fixed per-frame steps, and each coroutine starts the other when it finishes.
 */
using UnityEngine;
using System.Collections;

public class AddMoveMent : MonoBehaviour {

	public float _fSpeedX;
	public float _fSpeedY;
    private float mfXoffset;
    private float mfYoffset;
    private bool isYmoveMent;
    private float xTarget;
    private float yTarget;
	public int repeatCycle=1;
	private bool isXmoveMent=true;
	public Material _mMyMaterial;
    
	void Start () {
        _mMyMaterial.mainTextureOffset = new Vector2(0, 0);
        xTarget = 1.0f;
        yTarget = 0.25f;
	}
	
	void Update () {
        if (isXmoveMent)
        {
            if (mfXoffset <= xTarget)
            {
                // Both speeds are per second.
                mfXoffset += _fSpeedX * Time.deltaTime;

            }
            else
            {
                mfXoffset = 0;
                isXmoveMent = false;
                isYmoveMent = true;
                // Y wraps only at the end of an X sweep, so the row just past 1.0 stays up for one
                // full sweep before the reset.
                if (mfYoffset >= 1.0f)
                {
                    mfYoffset = 0;
                    yTarget = 0.25f;
                }
            }
        }
        if (isYmoveMent)
        {
            if (mfYoffset <= yTarget)
            {
                mfYoffset += _fSpeedY * Time.deltaTime;
            }
            else
            {
                yTarget += 0.25f;
                isXmoveMent = true;
                isYmoveMent = false;
            }
        }


        _mMyMaterial.mainTextureOffset = new Vector2(mfXoffset, mfYoffset);
	}
	
	public IEnumerator XmoveMent(float target)
	{
		while (mfXoffset < target) {
			// The step is _fSpeedX per frame, not per second, because it is not scaled by
			// Time.deltaTime.
			mfXoffset = Mathf.MoveTowards(mfXoffset,target,_fSpeedX);
			_mMyMaterial.mainTextureOffset=new Vector2(mfXoffset,mfYoffset);
			yield return new WaitForEndOfFrame();
		}
		StartCoroutine (YmoveMent (mfYoffset + 0.25f));
	}
	public IEnumerator YmoveMent(float target)
	{
		while (mfYoffset < target) {
			mfYoffset = Mathf.MoveTowards(mfYoffset,target,_fSpeedY);
			_mMyMaterial.mainTextureOffset=new Vector2(mfXoffset,mfYoffset);
			yield return new WaitForEndOfFrame();
		}
		StartCoroutine (XmoveMent (mfXoffset + repeatCycle));
	}
}
