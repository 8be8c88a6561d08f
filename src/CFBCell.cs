/*
 * Shows one leaderboard row. initializeWithJSONString parses the cell's JSON, refreshData copies
 * Name, Score, Rank and UserId into the text fields and _CellUserId, and a coroutine downloads the
 * Picture URL into _ImageField1. Start applies the inspector colours and also calls refreshData,
 * which does nothing until JSON has been set.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using FBKit;
public class CFBCell : CCell 
{
	private JSONObject _jsonObject;
	/// <summary>
	/// Empty means no picture. The placeholder rows from FBTableViewDelegate pass an empty Picture,
	/// so no download starts for them.
	/// </summary>
	private string mImageURL=string.Empty;

	void Start()
	{
		if( _Textfield1 != null )
			_Textfield1.renderer.material.color = _TextField1Color;
		if( _Textfield2 != null )
			_Textfield2.renderer.material.color = _TextField2Color;
		if( _Textfield3 != null )
			_Textfield3.renderer.material.color = _TextField3Color;
		if( _Textfield4 != null )
			_Textfield4.renderer.material.color = _TextField4Color;
		if( _ImageField2 != null && _ImageFieldTexture2 != null )
			_ImageField2.renderer.material.mainTexture = _ImageFieldTexture2;

		refreshData( );
	}
	public override void initializeWithJSONString( string pJSONString,GameObject cam )
	{
		Debug.Log(pJSONString);
		_jsonObject = new JSONObject(pJSONString);
		mImageURL=_jsonObject.GetField("Picture").str;
		refreshData( );

		if(mImageURL!=string.Empty)
		{
			StartCoroutine(LoadImageFromURL(mImageURL));
		}
	}

	/// <summary>
	/// The texture is applied only when the request finishes with no error; a failure just logs.
	/// The request is disposed on both paths.
	/// </summary>
	IEnumerator LoadImageFromURL(string url)
	{	
		Debug.Log("initializeWithJSONString=="+url);
		WWW www = new WWW(url);
		yield return www;
		if (www.error == null)
		{
			Debug.Log("initializeWithJSONString22");
			// 256 by 256 is only the starting allocation, because LoadImageIntoTexture replaces
			// the texture's contents and size with those of the downloaded image.
			Texture2D tex = new Texture2D(256, 256, TextureFormat.ARGB32, false);
			Debug.Log ("Got texture");
			www.LoadImageIntoTexture(tex);
			tex.wrapMode=TextureWrapMode.Repeat;
			tex.anisoLevel=9;
			tex.filterMode=FilterMode.Bilinear;
			_ImageField1.renderer.material.mainTexture = tex;
		}
		else
		{
			Debug.Log("initializeWithJSONString33"+www.error);
		}
		www.Dispose();
	}

	public override void refreshData( )
	{
		if( _jsonObject != null )
		{
			if( _jsonObject.HasField("Name") && _Textfield1 != null)
				_Textfield1.text = _jsonObject.GetField("Name").str;
			if( _jsonObject.HasField("Score") && _Textfield2 != null)
				_Textfield2.text ="Score:"+_jsonObject.GetField("Score").str;
			if(_jsonObject.HasField("UserId"))
				_CellUserId=_jsonObject.GetField("UserId").str;
			if( _jsonObject.HasField("Rank") && _Textfield3 != null)
				_Textfield3.text =" "+_jsonObject.GetField("Rank").str;
		}
	}

	void loadPhotoFromNet()
	{
	}


	void Update()
	{
	}

}
