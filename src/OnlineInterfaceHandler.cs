using UnityEngine;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using GameServer;

/// <summary>
/// The game's one entry to the online side: requests go to OnlineSocialHandler (Facebook) or to
/// the score server, and replies come back through Receiver to the callback of the last request.
/// </summary>
public class OnlineInterfaceHandler : MonoBehaviour
{
	public static OnlineInterfaceHandler Instance;
	public delegate void OnlineCallBack(string strResult, eONLINE_REQ_TYPE eRequestType, IList<UserData> data = null);

	private eONLINE_REQ_TYPE mRequestType;
	private OnlineCallBack mCallBack;
	private string mKey = string.Empty;
	private int mNoofUsers = 0;

	void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// Remembers the request (type, callback, key, and for top-N the count in str), then starts
	/// it. Server values are kept per user id and key; a ranking reads key for the app friends
	/// and the current user.
	/// </summary>
	public void SendRequest(eONLINE_REQ_TYPE type, string str, OnlineCallBack callBack = null, string key = "")
	{
		mRequestType = type;
		mCallBack = callBack;
		mKey = key;
		if (type == eONLINE_REQ_TYPE.GET_TOP_N_RANKING_LIST && !int.TryParse(str, out mNoofUsers))
			mNoofUsers = 0;

		OnlineSocialHandler social = OnlineSocialHandler.Instance;
		switch (type)
		{
			case eONLINE_REQ_TYPE.LOGIN:
				social.CheckInternet();
				break;
			case eONLINE_REQ_TYPE.LOGOUT:
				social.CallLogOut();
				break;
			case eONLINE_REQ_TYPE.INVITE_FRIENDS:
				social.InviteBtnClick(str);
				break;
			case eONLINE_REQ_TYPE.SHARE_ON_WALL:
				social.ShareBtnClick(str);
				break;
			case eONLINE_REQ_TYPE.SHARE_SCREEN_SHOT_ON_WALL:
				social.ShareScreenShot();
				break;
			case eONLINE_REQ_TYPE.LOAD_USER_DETAILS:
				social.GetUserInfo();
				break;
			case eONLINE_REQ_TYPE.UPDATE_VALUE_TO_SERVER:
				// Saved under the same id the rankings use, "0" when no user is logged in.
				string userId = social.GetCurrentUserId();
				if (userId == null || userId == string.Empty)
					userId = "0";
				ScoreServer.SetValue(userId, key, str);
				Receiver(str, type, null);
				break;
			case eONLINE_REQ_TYPE.GET_VALUE_FOR_KEY_FROM_SERVER:
				// The reply is null when that user has no value for the key.
				Receiver(ScoreServer.GetValue(str, key), type, null);
				break;
			case eONLINE_REQ_TYPE.GET_TOP_RANKING_LIST:
			case eONLINE_REQ_TYPE.GET_TOP_N_RANKING_LIST:
			case eONLINE_REQ_TYPE.GET_CURRENT_USER_RANK:
			case eONLINE_REQ_TYPE.GET_TOP_RANKER:
				social.SetSortedListofAppFriends(GetSortedScores(social.GetAppFriendsIdsWithCurrentUserId(), key));
				break;
		}
	}

	/// <summary>
	/// The server's values of key for the ids, highest first (ties keep the id order); ids
	/// without a value, or with one that is not a number, are left out.
	/// </summary>
	IList<ScoreData> GetSortedScores(IList<string> ids, string key)
	{
		List<ScoreData> scores = new List<ScoreData>();
		foreach (KeyValuePair<string, string> pair in ScoreServer.GetValues(ids, key))
		{
			ScoreData score = new ScoreData();
			score._ScoreUserId = pair.Key;
			if (double.TryParse(pair.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out score._Score))
				scores.Add(score);
		}
		return scores.OrderByDescending(s => s._Score).ToList();
	}

	/// <summary>
	/// A reply for the last request goes to its callback; with no callback it is dropped.
	/// </summary>
	public void Receiver(string str, eONLINE_REQ_TYPE type, IList<UserData> data)
	{
		Debug.Log("OnlineInterfaceHandler.Receiver " + type + " " + str);
		if (mCallBack != null)
			mCallBack(str, type, data);
	}

	public eONLINE_REQ_TYPE GetRequestType()
	{
		return mRequestType;
	}

	public int GetNoofUserListNeeded()
	{
		return mNoofUsers;
	}
}
