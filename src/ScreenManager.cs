using UnityEngine;

/// <summary>
/// Shows one screen at a time under this object, made from the prefab of the asked name, and
/// turns the input (colliders) of its screens on and off.
/// </summary>
public class ScreenManager : MonoBehaviour
{
	public GameObject[] _screens;
	private GameObject mCurrentScreen;

	/// <summary>
	/// Destroys the current screen and puts a copy of the prefab named screenName in its place; the
	/// copy is registered with PopUpManager so HidePopUp reaches it. An unknown name only logs.
	/// </summary>
	public void LoadScreen(string screenName)
	{
		GameObject prefab = null;
		foreach (GameObject screen in _screens)
		{
			if (screen != null && screen.name == screenName)
				prefab = screen;
		}
		if (prefab == null)
		{
			Debug.Log("ScreenManager: no screen named " + screenName);
			return;
		}
		if (mCurrentScreen != null)
		{
			if (PopUpManager.instance != null)
				PopUpManager.instance.RemoveFromList(mCurrentScreen);
			Destroy(mCurrentScreen);
		}
		mCurrentScreen = (GameObject)Instantiate(prefab);
		mCurrentScreen.transform.parent = transform;
		mCurrentScreen.transform.localPosition = prefab.transform.localPosition;
		mCurrentScreen.transform.localRotation = prefab.transform.localRotation;
		mCurrentScreen.transform.localScale = prefab.transform.localScale;
		if (PopUpManager.instance != null)
			PopUpManager.instance.AddToList(mCurrentScreen);
	}

	public void DisableInput()
	{
		SetInput(false);
	}

	public void EnableInput()
	{
		SetInput(true);
	}

	void SetInput(bool isOn)
	{
		foreach (Collider col in GetComponentsInChildren<Collider>())
			col.enabled = isOn;
	}
}
