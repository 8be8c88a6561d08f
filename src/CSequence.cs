/// <summary>
/// Runs its actions one after another over the sum of their times.
/// </summary>
public class CSequence : CAction
{
	private CAction[] mActions = new CAction[0];
	private int mIndex = 0;
	private float mGiven = 0;

	public void actionWithActions(params CAction[] actions)
	{
		mActions = actions;
		mDuration = 0;
		foreach (CAction action in actions)
			mDuration += action.duration;
	}

	public override void begin()
	{
		mIndex = 0;
		mGiven = 0;
	}

	/// <summary>
	/// Steps the current action by the time since the last call; when it ends the next starts
	/// (with no time yet). At t = 1 every remaining action is run to its end.
	/// </summary>
	public override void update(float t)
	{
		float dt = t >= 1 ? float.MaxValue : t * mDuration - mGiven;
		mGiven = t * mDuration;
		while (mIndex < mActions.Length && mActions[mIndex].step(dt))
		{
			mIndex++;
			if (t < 1)
				dt = 0;
		}
	}
}
