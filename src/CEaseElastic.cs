/// <summary>
/// Runs another action over its own time with an elastic ease (in, out or in-out).
/// </summary>
public class CEaseElastic : CAction
{
	private CAction mAction;
	private EaseType mEaseType;

	public void actionWithAction(CAction action, EaseType easeType)
	{
		mAction = action;
		mEaseType = easeType;
		mDuration = action.duration;
	}

	public override void begin()
	{
		mAction.begin();
	}

	public override void update(float t)
	{
		mAction.update(Ease(EaseActionType.EaseElastic, mEaseType, t));
	}
}
