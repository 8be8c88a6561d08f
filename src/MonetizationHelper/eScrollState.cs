/*
 * Declares the same five scroll states twice, once globally and once inside MonetizationHelper.
 */
using UnityEngine;

public enum eScrollState
{
	Scorll_Selected,
	Scorll_Moved,
	Scorll_Thrown,
	Scorll_HitBound,
	Scorll_Settled
}

namespace MonetizationHelper
{
	public enum eScrollState
	{
		Scorll_Selected,
		Scorll_Moved,
		Scorll_Thrown,
		Scorll_HitBound,
		Scorll_Settled
	}
}
