using UnityEngine;

/// <summary>
/// EaseType
/// </summary>

public enum EaseType
{
	/// <summary>
	/// Values run 0 to 2 in declared order.
	/// </summary>
	EaseIn,
	EaseOut,
	EaseInOut
}
