/// <summary>
/// Lists three ball states: enabled, activated and locked.
/// </summary>
public enum BALLSTATE
{
	BALLENABLED,
	BALLACTIVATED,
	BALLLOCKED
}
