/*
 * Draws IMGUI test buttons that send login, logout, invite, share, score and ranking requests
 * through OnlineInterfaceHandler.Instance. Ranking replies come back through CallBack, which turns
 * each UserData into a JSON row and fills a fresh copy of the _TableView prefab. Logout replies
 * destroy that copy. mTableview holds the copy that is on screen between callbacks.
 */
using UnityEngine;
using System.Collections;
using FBKit;

public class TestOnline : MonoBehaviour {

	/// <summary>
	/// Prefab cloned again for every ranking reply.
	/// </summary>
	public GameObject _TableView;

	/// <summary>
	/// The clone on screen now, or null when none is shown.
	/// </summary>
	private GameObject mTableview;

	// Use this for initialization
	void Start () 
	{
	}

	/// <summary>
	/// For the two ranking types data must be non-null, since the loop reads data.Count; other
	/// types skip the table entirely.
	/// </summary>
	private void CallBack(string strResult , eONLINE_REQ_TYPE eRequestType , System.Collections.Generic.IList<UserData> data = null)
	{
		Debug.Log("Test CallBack"+strResult);
		if(eRequestType == eONLINE_REQ_TYPE.GET_TOP_RANKING_LIST || eRequestType == eONLINE_REQ_TYPE.GET_TOP_N_RANKING_LIST)
		{
			Debug.Log("==Create Table View==");

			// Drops the old table so only one clone exists, and clears the field so the next block
			// makes a new one.
			if(mTableview != null) 
			{
				Destroy(mTableview);
				mTableview = null;
			}

			// Always true here, because the block above leaves the field null.
			if(mTableview == null)
			{
				mTableview = (GameObject)Instantiate(_TableView);
			}

			JSONObject jsonobj = new JSONObject();
			// Setting ARRAY makes print emit a JSON array of the rows added to list.
			jsonobj.type = JSONObject.Type.ARRAY;
			for(int i = 0; i < data.Count; i++)
			{
				JSONObject eachItem = new JSONObject();
				eachItem.AddField("Name" , data[i]._UserName);
				eachItem.AddField("Image" , data[i]._UserImageURL.ToString());
				eachItem.AddField("UserId" , data[i]._UserId);
				// Numbers become strings: a score of 1500.0 gives "1500" and rank 3 gives "3";
				// every row gets Installed true.
				eachItem.AddField("Score" , data[i]._UserScore.ToString());
				eachItem.AddField("Rank" , data[i]._UserRank.ToString());
				eachItem.AddField("Installed" , true);
				jsonobj.list.Add(eachItem);
			}

			
			// Hands the printed JSON text to the FBTableViewDelegate on the new clone.
			mTableview.GetComponent<FBTableViewDelegate>().FillTableViewWithData(jsonobj.print() , 0);
		}
		else if(eRequestType == eONLINE_REQ_TYPE.LOGOUT)
		{
			// Logout removes any table on screen; the next ranking reply rebuilds it.
			if(mTableview != null) 
			{
				Destroy(mTableview);
				mTableview = null;
			}
		}
	}

	/// <summary>
	/// Builds the invite fields as one JSON object and sends it with no callback, so no reply
	/// reaches CallBack.
	/// </summary>
	void Invite()
	{
		string title = "Invitation";
		string message = "Play this game";
		string filter = "[\"all\",\"app_users\",\"app_non_users\"]";
		string maxRecipients = "150";
		string data = "{\"Life\":\"10\"}";
		string id = string.Empty;

		JSONObject dic = new JSONObject();
		dic.AddField("message" , message);
		// filter and data are already JSON text, so they go in as escaped string values, not as
		// nested arrays or objects.
		dic.AddField("filters" , filter);
		dic.AddField("maxRecipients" , maxRecipients);
		dic.AddField("title" , title);
		dic.AddField("data" , data);
		dic.AddField("id" , id);

		OnlineInterfaceHandler.Instance.SendRequest(eONLINE_REQ_TYPE.INVITE_FRIENDS, dic.print());
	}

	/// <summary>
	/// Sends the share fields as a printed JSON object, with no callback.
	/// </summary>
	void Share()
	{
		string link = "https://www.dumadugames.example";
		string linkName = "Melvinor Games";
		string caption = "Check out this cool Game";
		string description = "Online Interface Handler from melvinor games.";
		
		JSONObject dic = new JSONObject();
		dic.AddField("link" , link);
		dic.AddField("linkName" , linkName);
		dic.AddField("linkCaption" , caption);
		dic.AddField("linkDescription" , description);
		
		OnlineInterfaceHandler.Instance.SendRequest(eONLINE_REQ_TYPE.SHARE_ON_WALL, dic.print());
	}

	/// <summary>
	/// The else-if chain handles at most one button click in each OnGUI pass; buttons sit in two
	/// columns at x 0 and 105, with rows 51 pixels apart.
	/// </summary>
	void OnGUI()
	{
		if(GUI.Button(new Rect(0,0,100,50), "Login"))
		{
			Debug.Log("Login");
			OnlineInterfaceHandler.Instance.SendRequest(eONLINE_REQ_TYPE.LOGIN , string.Empty , CallBack);
		}
		else if(GUI.Button(new Rect(105,0,100,50), "Logout"))
		{
			Debug.Log("Login");
			OnlineInterfaceHandler.Instance.SendRequest(eONLINE_REQ_TYPE.LOGOUT , string.Empty , CallBack);
		}
		else if(GUI.Button(new Rect(0,51,100,50), "Invite"))
		{
			Debug.Log("Invite");
			this.Invite();
		}
		else if(GUI.Button(new Rect(0,102,100,50), "Share"))
		{
			Debug.Log("Share");
			this.Share();
		}
		else if(GUI.Button(new Rect(0,153,100,50), "SaveScore"))
		{
			Debug.Log("SaveScore");
			// Sends a fixed value under the "Score" key, with no callback.
			OnlineInterfaceHandler.Instance.SendRequest(eONLINE_REQ_TYPE.UPDATE_VALUE_TO_SERVER , "12345" , null , "Score");
		}
		else if(GUI.Button(new Rect(0,204,100,50), "GetCurrentScore"))
		{
			Debug.Log("GetCurrentScore");
			OnlineInterfaceHandler.Instance.SendRequest(eONLINE_REQ_TYPE.GET_VALUE_FOR_KEY_FROM_SERVER , "100000000000001" , null , "Score");
		}
		else if(GUI.Button(new Rect(0,255,100,50), "FriendsScore"))
		{
			Debug.Log("FriendsScore");
			OnlineInterfaceHandler.Instance.SendRequest(eONLINE_REQ_TYPE.GET_TOP_RANKING_LIST , string.Empty , CallBack , "Score");
		}
		else if(GUI.Button(new Rect(105,255,100,50), "FriendsNScore"))
		{
			Debug.Log("FriendsNScore");
			// Same as the button above but passes "5" as the request value; the reply also goes to
			// CallBack.
			OnlineInterfaceHandler.Instance.SendRequest(eONLINE_REQ_TYPE.GET_TOP_N_RANKING_LIST , "5" , CallBack , "Score");
		}
	}
}
