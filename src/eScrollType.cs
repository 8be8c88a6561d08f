/*
 * Both enums name vertical and horizontal, but their numbers differ: vertical is 0 in one and 1 in
 * the other.
 */
using UnityEngine;

public enum eScrollTypeView {
	ScorllVertical	   					= 0,
	ScorllHorizontal					= 1
}

public enum eScrollType
{
	ScorllNone		   					= 0,
	ScorllVertical						= 1,
	ScorllHorizontal					= 2,
	ScorllAll							= 3
	
}
