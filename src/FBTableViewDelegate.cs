/*
 * Turns a JSON array of accounts into table rows. OnReceivedData substitutes the inspector
 * JSONString for empty input, and FillTableViewWithData then clears the table, saves the raw
 * string and adds one cell per entry. val picks the row type: 0 for leaderboard cells, 1 for
 * friend-list cells. Init runs in Awake, so stored data appears before Start.
 */
using System;
using System.Collections;

using UnityEngine;
using FBKit;

public class FBTableViewDelegate : CTableViewDelegate 
{
	public string JSONString = string.Empty;
	void Awake() 
	{
		Init();
	}

	
	public void OnReceivedData( string pString ,int val)
	{
		if(pString==null||pString==string.Empty)
			pString=JSONString;
		Debug.Log("Received Data");
		Debug.Log(pString);
		FillTableViewWithData(pString,val);
	}

	public override void FillTableViewWithData( string pString,int val )
	{
		Debug.Log("FillTableViewWithData---");
		Debug.Log(pString);
		
		if( pString == null || pString == string.Empty )
			return ;

		if( _TableView != null )
		{
			Clear();
			_TableViewData = pString;
			// The raw input is saved before parsing, so what persists is the incoming array and
			// not the reshaped cell JSON.
			Save();
			JSONObject body = new JSONObject(pString);
			ArrayList data=body.list;
			Debug.Log("=======1");
			if(data.Count>0){
				Debug.Log("=======2");
				// Any val other than 0 or 1 adds no rows, leaving the table empty.
				if(val==0){
					Debug.Log("=======3");
					foreach(JSONObject account in data)
					{
						JSONObject json = new JSONObject();
						json.type = JSONObject.Type.OBJECT;
						json.AddField("Name",account.GetField("Name").str);
						json.AddField("Score",account.GetField("Score").str);
						json.AddField("UserId",account.GetField("UserId").str);
						// The source key Image is renamed to Picture, which is the key the cells
						// download from.
						json.AddField("Picture",account.GetField("Image").str);
						json.AddField("Rank",account.GetField("Rank").str);
						_TableView.addCellOfType( 0,json.print());
					}
				}else if(val==1){
					Debug.Log("=======4");
					foreach(JSONObject account in data)
					{
						Debug.Log("=======5");
						JSONObject json = new JSONObject();
						json.type = JSONObject.Type.OBJECT;
						json.AddField("Name",account.GetField("Name").str);
						// Friend rows reuse the Score value as their Message text.
						json.AddField("Message",account.GetField("Score").str);
						json.AddField("UserId",account.GetField("UserId").str);
						json.AddField("Picture",account.GetField("Image").str);
						Debug.Log("======="+json.print());
						_TableView.addCellOfType( 1,json.print());
					}
				}
			}else{
				// An empty array produces six identical placeholder rows of type 0. The
				// leaderboard cell reads only Name from these fields, so each row shows NO STATS
				// TODAY with no picture.
				JSONObject json = new JSONObject();
				json.type = JSONObject.Type.OBJECT;
				json.AddField("Name","NO STATS TODAY");
				json.AddField("Picture",string.Empty);
				json.AddField("Rounds",0);
				json.AddField("textField2",string.Empty);
				json.AddField("textField4",string.Empty);
				json.AddField("Scored",0);
				json.AddField("textField3",string.Empty);				
				_TableView.addCellOfType( 0,json.print());
				_TableView.addCellOfType( 0,json.print());
				_TableView.addCellOfType( 0,json.print());
				_TableView.addCellOfType( 0,json.print());
				_TableView.addCellOfType( 0,json.print());
				_TableView.addCellOfType( 0,json.print());
			}
		}
	}
	void Update()
	{
	}
}
