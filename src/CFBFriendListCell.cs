/*
 * Shows one friend-list row using the same JSON-and-picture path as the leaderboard cell, but with
 * a Message line, and keeps the picture URL in _CellUserImgUrl. initializeWithJSONString also
 * stores the camera that renders the table, and LateUpdate uses it every frame to raycast clicks
 * onto AcceptBtn or InviteBtn children. Every cell runs this raycast, so each cell checks that the
 * hit button's parent carries its own user id before acting. A click is therefore acted on only by
 * cells whose id matches that row.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using FBKit;
public class CFBFriendListCell : CCell 
{
	private JSONObject _jsonObject;
	private string mImageURL=string.Empty;

	void Start(){
		if( _Textfield1 != null )
			_Textfield1.renderer.material.color = _TextField1Color;
		if( _Textfield2 != null )
			_Textfield2.renderer.material.color = _TextField2Color;
		if( _ImageField2 != null && _ImageFieldTexture2 != null )
			_ImageField2.renderer.material.mainTexture = _ImageFieldTexture2;

		if( _Textfield3 != null )
			_Textfield3.renderer.material.color = _TextField3Color;
		if( _Textfield4 != null )
			_Textfield4.renderer.material.color = _TextField4Color;

		refreshData( );
	}
	public override void initializeWithJSONString( string pJSONString ,GameObject cam)
	{
		// LateUpdate reads this camera every frame, so it must be set before the cell starts
		// updating.
		_TableViewCam = cam;
		Debug.Log(pJSONString);
		_jsonObject = new JSONObject(pJSONString);
		mImageURL=_jsonObject.GetField("Picture").str;
		refreshData( );
		if(mImageURL!=string.Empty)
		{
			StartCoroutine(LoadImageFromURL(mImageURL));
		}
	}

	IEnumerator LoadImageFromURL(string url)
	{	
		Debug.Log("initializeWithJSONString=="+url);
		WWW www = new WWW(url);
		yield return www;
		if (www.error == null)
		{
			Debug.Log("initializeWithJSONString22");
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
			if( _jsonObject.HasField("Message") && _Textfield2 != null)
				_Textfield2.text =_jsonObject.GetField("Message").str;

			if(_jsonObject.HasField("UserId"))
				_CellUserId=_jsonObject.GetField("UserId").str;
			if(_jsonObject.HasField("Picture"))
				_CellUserImgUrl=_jsonObject.GetField("Picture").str;
		}
	}

	void loadPhotoFromNet()
	{
	}

	void LateUpdate(){
		RaycastHit hit;
		// The ray goes from the table camera through the mouse position and reaches up to 1000
		// units. It is cast every frame, but a hit is acted on only in the frame the left button
		// goes down.
		Ray ray = _TableViewCam.camera.ScreenPointToRay(Input.mousePosition);
		if (Physics.Raycast(ray, out hit, 1000.0f)) 
		{
			if(Input.GetMouseButtonDown(0))
			{
				Vector3 screenPosition = _TableViewCam.camera.ScreenToWorldPoint(Input.mousePosition);
				// The click's world position must lie inside a square around the camera position
				// whose half-width is orthographicSize, checked on both x and y, before a button
				// hit counts.
				if( screenPosition.x > _TableViewCam.camera.transform.position.x - _TableViewCam.camera.orthographicSize)
				if( screenPosition.x < _TableViewCam.camera.transform.position.x + _TableViewCam.camera.orthographicSize)
				if( screenPosition.y > _TableViewCam.camera.transform.position.y - _TableViewCam.camera.orthographicSize)
				if( screenPosition.y < _TableViewCam.camera.transform.position.y + _TableViewCam.camera.orthographicSize)
				{
					if(hit.collider.name=="AcceptBtn"){
						GameObject obj=hit.collider.gameObject;
						// Buttons sit directly under a cell, so the parent's CFBFriendListCell
						// identifies the row that was clicked.
						obj=obj.transform.parent.gameObject;
						if(obj.GetComponent<CFBFriendListCell>()._CellUserId==_CellUserId){
							print(obj.GetComponent<CFBFriendListCell>()._CellUserId);
						}
					}else if(hit.collider.name=="InviteBtn"){
						GameObject obj=hit.collider.gameObject;
						obj=obj.transform.parent.gameObject;
						if(obj.GetComponent<CFBFriendListCell>()._CellUserId==_CellUserId){
							print(obj.GetComponent<CFBFriendListCell>()._CellUserId);
						}
					}
				}
			}
		}
	}
}
