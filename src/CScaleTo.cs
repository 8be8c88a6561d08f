using UnityEngine;

/// <summary>
/// Scales the target's local x and y from their values at the start to the given ones.
/// </summary>
public class CScaleTo : CAction
{
	private GameObject mTarget;
	private Vector2 mFrom;
	private Vector2 mTo;

	public void actionWith(GameObject target, Vector2 scale, float time)
	{
		mTarget = target;
		mTo = scale;
		mDuration = time;
	}

	public override void begin()
	{
		if (mTarget != null)
			mFrom = new Vector2(mTarget.transform.localScale.x, mTarget.transform.localScale.y);
	}

	public override void update(float t)
	{
		if (mTarget == null)
			return;
		Vector3 scale = mTarget.transform.localScale;
		mTarget.transform.localScale = new Vector3(mFrom.x + (mTo.x - mFrom.x) * t, mFrom.y + (mTo.y - mFrom.y) * t, scale.z);
	}
}
