/*
 * Lists two ways to space ad displays: by time delay or by counter.
 */
using UnityEngine;

public enum eADS_DISPLAY_INTERVAL_TYPE
{
	TimeDelay,
	Counter
}
