using UnityEngine;

/// <summary>
/// Base of the timed actions. An action runs by itself only after runAction; actions handed to
/// a CSequence or an ease are stepped by it alone.
/// </summary>
public abstract class CAction : MonoBehaviour
{
	protected ActionState mState = ActionState.ActionNotRunning;
	protected float mDuration = 0;
	private float mElapsed = 0;
	private bool mIsRunBySelf = false;

	public float duration
	{
		get { return mDuration; }
	}

	/// <summary>Steps this action every frame from the next one until it is complete.</summary>
	public void runAction()
	{
		mIsRunBySelf = true;
	}

	void Update()
	{
		if (mIsRunBySelf && mState != ActionState.ActionComplete)
			step(Time.deltaTime);
	}

	/// <summary>
	/// Moves the action on by dt seconds (starting it on the first call); true once complete.
	/// </summary>
	public virtual bool step(float dt)
	{
		if (mState == ActionState.ActionComplete)
			return true;
		if (mState == ActionState.ActionNotRunning)
		{
			mState = ActionState.ActionRun;
			mElapsed = 0;
			begin();
		}
		mElapsed += dt;
		// The small margin keeps float sums of the frame time from costing an extra frame.
		float t = mDuration > 0 ? mElapsed / mDuration : 1;
		if (t > 0.9999f)
			t = 1;
		update(t);
		if (t >= 1)
			mState = ActionState.ActionComplete;
		return mState == ActionState.ActionComplete;
	}

	/// <summary>Called once, when the action starts.</summary>
	public virtual void begin()
	{
	}

	/// <summary>Sets the action's state for progress t (0 start, 1 end; eases may go past).</summary>
	public abstract void update(float t);

	/// <summary>Eased progress for t in 0..1; ends exactly at 0 and 1. EaseNone is linear.</summary>
	protected static float Ease(EaseActionType kind, EaseType type, float t)
	{
		if (kind != EaseActionType.EaseElastic || t <= 0 || t >= 1)
			return t;
		float period = type == EaseType.EaseInOut ? 0.45f : 0.3f;
		float shift = period / 4;
		float w = 2 * Mathf.PI / period;
		switch (type)
		{
			case EaseType.EaseIn:
				t -= 1;
				return -Pow2(10 * t) * Mathf.Sin((t - shift) * w);
			case EaseType.EaseOut:
				return Pow2(-10 * t) * Mathf.Sin((t - shift) * w) + 1;
			default:
				t = 2 * t - 1;
				if (t < 0)
					return -0.5f * Pow2(10 * t) * Mathf.Sin((t - shift) * w);
				return 0.5f * Pow2(-10 * t) * Mathf.Sin((t - shift) * w) + 1;
		}
	}

	static float Pow2(float x)
	{
		return (float)System.Math.Pow(2, x);
	}
}
