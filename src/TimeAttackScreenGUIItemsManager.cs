using UnityEngine;

/// <summary>
/// The items of the clock-showdown screen: setting isActivate shows them on the next frame.
/// </summary>
public class TimeAttackScreenGUIItemsManager : MonoBehaviour {
	public static TimeAttackScreenGUIItemsManager instance;
	public bool isActivate;
	public GameObject[] _items;

	void Awake () {
		instance = this;
	}

	void Update () {
		if (isActivate) {
			for (int i = 0; i < _items.Length; i++) {
				_items [i].SetActive (true);
			}
			isActivate = false;
		}
	}
}
