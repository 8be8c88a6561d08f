/// <summary>
/// Lists four fade choices: none, fade in only, fade out only, or both.
/// </summary>
public enum eFadeConditions
{
	NoFade,
	FadeInOnly,
	FadeOutOnly,
	FadeInAndOut,
}
