/*
 * Downloads an image from a URL in a coroutine, shows it on this object's GUITexture, then
 * disposes the request.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class ImageLoader : MonoBehaviour {

	public ImageLoader(){}
	
	public void LoadFromURL(string url)
	{
		StartCoroutine(LoadImageFromURL(url));
	}
	
	IEnumerator LoadImageFromURL(string url)
	{
		WWW www = new WWW(url);
		yield return www;
		gameObject.guiTexture.texture = www.texture;
		www.Dispose();
	}
}
