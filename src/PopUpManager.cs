/*
 * Routes pop-up requests to ScreenManagers. CreatePopUp maps each PopUpType to one manager field
 * and a screen name and loads that screen. A shared list tracks pop-up objects so HidePopUp can
 * move their children to the Hide layer. EnableInput switches input on the main and shop screen
 * managers together. The static instance is set in Start, so other scripts see it only after this
 * component has started.
 */
using UnityEngine;
using System.Collections.Generic;

public class PopUpManager : MonoBehaviour
{
    public static PopUpManager instance;
    /// <summary>
    /// Changed through AddToList and RemoveFromList. Remove drops only the first matching entry, so
    /// an object added twice needs two removals.
    /// </summary>
    public List<GameObject> currentPopUps = new List<GameObject>();
    public ScreenManager _screenmanager;
    public ScreenManager _shopscreen;
    public PopUpType _popUpType;
    public ScreenManager _powerUpsubScreenManager;
    public ScreenManager _ScoresubScreenManager;
    public ScreenManager _multiplierScreenManager;
    public ScreenManager _timerScreenManager;
    public ScreenManager _roundUpScreenManager;
    public ScreenManager _NotenoughCoins;
    // Use this for initialization
    void Start()
    {
        instance = this;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void CreatePopUp(PopUpType popUpType)
    {
        // great, good, awesome, go and levelup all load on _powerUpsubScreenManager, and each
        // other case has its own manager. The default case loads nothing.
        switch (popUpType)
        {
            case PopUpType.great:
                {
                    _powerUpsubScreenManager.LoadScreen("great");
                    break;
                }
            case PopUpType.good:
                {
                    _powerUpsubScreenManager.LoadScreen("good");
                    break;
                }
            case PopUpType.notenoughCoins:
                {
                    _NotenoughCoins.LoadScreen("NotEnoughCoins");
                    break;
                }
            case PopUpType.awesome:
                {
                    _powerUpsubScreenManager.LoadScreen("Awesome");
                    break;
                }
            case PopUpType.go:
                {
                    _powerUpsubScreenManager.LoadScreen("3");
                    break;
                }
            case PopUpType.scoreincreaser:
                {
                    _ScoresubScreenManager.LoadScreen("ScoreIncreaser");
                    break;
                }
            case PopUpType.multiplierIncreaser:
                {
                    _multiplierScreenManager.LoadScreen("MultiplierIncreaser");
                    break;
                }
            case PopUpType.timeIncreaser:
                {
                    _timerScreenManager.LoadScreen("TimeIncreaser");
                    break;
                }
            case PopUpType.levelup:
                {
                    _powerUpsubScreenManager.LoadScreen("LevelUp");
                    break;
                }
            case PopUpType.roundUp:
                {
                    _roundUpScreenManager.LoadScreen("RoundUpPopUp");
                    break;
                }
            default:
                break;
        }
    }

    public void AddToList(GameObject obj)
    {
        currentPopUps.Add(obj);
    }

    public void RemoveFromList(GameObject obj)
    {
        currentPopUps.Remove(obj);
    }

    /// <summary>
    /// Only direct children change layer, not the pop-up itself or deeper descendants. Destroyed
    /// entries compare equal to null and are skipped, and entries stay in the list afterwards.
    /// </summary>
    public void HidePopUp()
    {
        int l = currentPopUps.Count;
        for (int i = 0; i < l; i++)
        {
            if (currentPopUps[i] != null)
            {
                foreach (Transform child in currentPopUps[i].transform)
                {
                    child.gameObject.layer = LayerMask.NameToLayer("Hide");
                }
            }
        }
    }

    /// <summary>
    /// Both managers always switch together; there is no way to toggle just one here.
    /// </summary>
    public void EnableInput(bool istrue)
    {
        if (istrue == true)
        {
            _screenmanager.EnableInput();
            _shopscreen.EnableInput();
        }
        else
        {
            _screenmanager.DisableInput();
            _shopscreen.DisableInput();
        }
    }

}
