/// <summary>
/// Lists easing kinds: none, normal, cubic, exponential and elastic.
/// </summary>
public enum EaseActionType
{
	EaseNone,
	EaseNormal,
	EaseCubic,
	EaseExponential,
	EaseElastic
}
