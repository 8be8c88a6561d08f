/// <summary>
/// PopupType
/// </summary>
public enum PopUpType
{
    /// <summary>
    /// Values follow declaration order, so awesome is 0 and notenoughCoins 9.
    /// </summary>
    awesome,
    good,
    great,
    go,
	scoreincreaser,
	multiplierIncreaser,
	timeIncreaser,
	levelup,
	roundUp,
	notenoughCoins
}
