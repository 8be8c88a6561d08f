/// <summary>
/// An instant action that calls a method once.
/// </summary>
public class CCallFunc : CAction
{
	public delegate void CallBack();
	private CallBack mCallBack;

	public void actionWithCallBack(CallBack callBack)
	{
		mCallBack = callBack;
	}

	public override void update(float t)
	{
		if (mCallBack != null)
			mCallBack();
	}
}
