/*
 * Declares power-up and text-kind enums, plus two value structs: a user's ranking entry and a
 * per-user score record.
 */
using UnityEngine;

public enum PowerUpType	{
	None,
	FireShot,
	CannonBall,
	PaperSoul,
	Stickiee
}

public enum TextType	{
	score,
	timer,
	multiplier
}

public struct UserData
{
	public string _UserId;
	public string _UserName;
	public string _UserImageURL;
	public double _UserScore;
	public int _UserRank;
}

public struct ScoreData
{
	public string _ScoreUserId;
	public double _Score;
}
