/*
 * Runs a Facebook session for the game and sends results to
 * OnlineInterfaceHandler.Instance.Receiver, tagged with an eONLINE_REQ_TYPE. Login is a chain of
 * callbacks: init, then login if the stored LoggedInStatus is 0, then the user's profile, then the
 * friend list split into app and non-app friends, ending in a LOGIN notice. An error at the
 * profile or friends step sends NO_INTERNET_CONNECTION and stops the chain. Invite, share and the
 * connection check first ping a set address for up to two seconds. Score lists handed in are
 * matched to the stored friends, ranked, and returned in the shape the interface's pending request
 * type asks for.
 */
using UnityEngine;
using System.Collections;
using Facebook;
using System;
using System.Collections.Generic;
using FBKit;


public class OnlineSocialHandler : MonoBehaviour
{
    /// <summary>
    /// Becomes true only at the end of SetFriendsCategorization, after the user and friend data are
    /// filled, and false again on logout.
    /// </summary>
    bool mbLoginDetails = false;
    /// <summary>
    /// Friends whose installed flag is missing or false. Both lists are cleared in place rather
    /// than replaced, so references handed out by the getters see later refills.
    /// </summary>
    public IList<UserData> Non_App_FriendsList_Data = new List<UserData>();
    public IList<UserData> App_FriendsList_Data = new List<UserData>();
    public UserData Current_User_Data = new UserData();
    /// <summary>
    /// Permissions that FB.Login asks for, as one comma-separated string.
    /// </summary>
    string mstrPermissions = "email,publish_actions";
    /// <summary>
    /// Stored in Start; Instance looks the component up through it.
    /// </summary>
    static GameObject mgoOnlineSocialHandler;
    /// <summary>
    /// Set by OnInitComplete; once it is true, CallFBInit does nothing.
    /// </summary>
    bool isInit = false;
    /// <summary>
    /// These hold the JSON passed to the button handlers until the ping check finishes and passes
    /// it to CallInvite or CallShareOnWall.
    /// </summary>
    string mInviteStr = string.Empty;
    string mShareStr = string.Empty;
    /// <summary>
    /// Holds the last Graph API path built by GetUserInfo or GetFriendsInfo; each call overwrites
    /// it.
    /// </summary>
    public string ApiQuery = string.Empty;
    // Address the connection check pings (inspector setting).
    public string _pingAddress = "74.125.224.72";
    // Use this for initialization
    void Start()
    {
        mgoOnlineSocialHandler = gameObject;
        mbLoginDetails = false;
    }
    
    /// <summary>
    /// Usable only after Start has stored the GameObject; before that the static field is null.
    /// </summary>
    public static OnlineSocialHandler Instance 
    {
        get { return mgoOnlineSocialHandler.GetComponent<OnlineSocialHandler>(); }
    }
    
    public void CallFBInit()
    {
        if (!isInit)
        {
            // Init is skipped both after a completed init and while a session is already logged
            // in.
            if (!FB.IsLoggedIn)
            {
                FB.Init(OnInitComplete, OnHideUnity, null);
            }
        }
    }
    
    void OnInitComplete()
    {
        isInit = true;
        // PlayerPrefs.GetInt returns 0 for a key that was never saved, so a first run goes to
        // login. A value of 2 marks a past login and fetches the profile directly. Any other value
        // ends the chain here.
        if (PlayerPrefs.GetInt("LoggedInStatus") == 0)
        {
            CallFBLogin();
        }
        else
            if (PlayerPrefs.GetInt("LoggedInStatus") == 2)
            {
                GetUserInfo();
            }
    }
    
    void OnHideUnity(bool isGameShown)
    {
        Debug.Log("Is game showing? " + isGameShown);
    }
    
    void CallFBLogin()
    {
        Debug.Log("==Log In==");
        FB.Login(mstrPermissions, LoginCallBack);
    }
    
    /// <summary>
    /// The result text is only logged. The outcome depends on FB.IsLoggedIn, so any login that
    /// leaves it false, with or without an error, reports NO_INTERNET_CONNECTION.
    /// </summary>
    void LoginCallBack(FBResult result)
    {
        String strResult = null;
        if (result.Error != null)
        {
            strResult = "Error Response:\n" + result.Error;
        }
        else
        {
            strResult = "Success Response:\n" + result.Text;
        }
        Debug.Log("==Logged In==" + strResult);
        
        if (FB.IsLoggedIn)
        {
            // Saving 2 lets the next OnInitComplete skip the login dialog and go straight to
            // GetUserInfo.
            PlayerPrefs.SetInt("LoggedInStatus", 2);
            GetUserInfo();
        }
        else
            OnlineInterfaceHandler.Instance.Receiver("Logged In", eONLINE_REQ_TYPE.NO_INTERNET_CONNECTION, null);
    }
    
    public void GetUserInfo()
    {
        // Asks for the name and a large picture; UserInfoCallBack also reads id from the reply.
        ApiQuery = "/me?fields=name,picture.type(large)&access_token=" + FB.AccessToken;
        FB.API(ApiQuery, Facebook.HttpMethod.GET, UserInfoCallBack);
    }
    
    /// <summary>
    /// On error the chain stops here and the interface gets the failure, as after a failed login.
    /// </summary>
    void UserInfoCallBack(FBResult result)
    {
        String strResult = null;
        if (result.Error != null)
        {
            strResult = "Error Response:\n" + result.Error;
            Debug.Log("==UserInfoCallBack==" + strResult);
            OnlineInterfaceHandler.Instance.Receiver(strResult, eONLINE_REQ_TYPE.NO_INTERNET_CONNECTION, null);
            return;
        }
        else
        {
            strResult = "Success Response:\n" + result.Text;
        }
        Debug.Log("==UserInfoCallBack==" + strResult);
        FBKit.JSONObject userinfo = new FBKit.JSONObject(result.Text);
        
        // The existing user object is overwritten field by field, so _UserRank keeps whatever
        // value it had.
        Current_User_Data._UserId = userinfo.GetField("id").str;
        Current_User_Data._UserName = userinfo.GetField("name").str;
        Current_User_Data._UserImageURL = userinfo.GetField("picture").GetField("data").GetField("url").str.ToString();
        
        // Splits on backslashes and joins all the pieces back together, so the URL has none.
        string[] strarr = Current_User_Data._UserImageURL.Split('\\');
        Current_User_Data._UserImageURL = string.Concat(strarr);
        // Score starts at 0; rank is only set later, by SetSortedListofAppFriends.
        Current_User_Data._UserScore = 0;
        
        // The friends request starts only after the profile is stored, which keeps the chain in
        // order.
        GetFriendsInfo();
    }
    
    public void GetFriendsInfo()
    {
        // Asks for each friend's name, id, large picture and installed flag; the installed flag
        // decides which list the friend goes into.
        ApiQuery = "/me?fields=friends.fields(name,id,picture.type(large),installed)&access_token=" + FB.AccessToken;
        FB.API(ApiQuery, Facebook.HttpMethod.GET, FriendsInfoCallBack);
    }
    
    void FriendsInfoCallBack(FBResult result)
    {
        String strResult = null;
        if (result.Error != null)
        {
            strResult = "Error Response:\n" + result.Error;
            Debug.Log("==GetFriendsInfo==" + strResult);
            OnlineInterfaceHandler.Instance.Receiver(strResult, eONLINE_REQ_TYPE.NO_INTERNET_CONNECTION, null);
            return;
        }
        else
        {
            strResult = "Success Response:\n" + result.Text;
        }
        
        Debug.Log("==GetFriendsInfo==" + strResult);
        SetFriendsCategorization(result.Text);
    }
    
    private void SetFriendsCategorization(string friendList)
    {
        FBKit.JSONObject friendsInfo = new FBKit.JSONObject(friendList);
        var friends = friendsInfo.GetField("friends").GetField("data").list;
        
        // Both lists are emptied before refilling, so logging in again does not duplicate friends.
        while (App_FriendsList_Data.Count > 0)
        {
            App_FriendsList_Data.RemoveAt(0);
        }
        while (Non_App_FriendsList_Data.Count > 0)
        {
            Non_App_FriendsList_Data.RemoveAt(0);
        }
        
        if (friends.Count > 0)
        {
            foreach (FBKit.JSONObject friendInfo in friends)
            {
                UserData friendData;
                friendData = new UserData();
                bool bInstalled = false;
                JSONObject bInstalledJson = null;
                // A reply without an installed field counts as not installed.
                bInstalledJson = friendInfo.GetField("installed");
                if (bInstalledJson != null)
                {
                    bInstalled = bInstalledJson.b;
                }
                // Both branches fill the same fields with score 0; only the target list differs.
                if (bInstalled)
                {
                    friendData._UserId = friendInfo.GetField("id").str;
                    friendData._UserName = friendInfo.GetField("name").str;
                    friendData._UserImageURL = friendInfo.GetField("picture").GetField("data").GetField("url").str;
                    // Same backslash rebuild as the user image URL.
                    string[] strarr = friendData._UserImageURL.Split('\\');
                    friendData._UserImageURL = string.Concat(strarr);
                    friendData._UserScore = 0;
                    //Added friends to the Game have BOOL installed and no rank...
                    App_FriendsList_Data.Add(friendData);
                }
                else
                {
                    friendData._UserId = friendInfo.GetField("id").str;
                    friendData._UserName = friendInfo.GetField("name").str;
                    friendData._UserImageURL = friendInfo.GetField("picture").GetField("data").GetField("url").str.ToString();
                    string[] strarr = friendData._UserImageURL.Split('\\');
                    friendData._UserImageURL = string.Concat(strarr);
                    friendData._UserScore = 0;
                    //Should Invite these friends
                    Non_App_FriendsList_Data.Add(friendData);
                }
            }
        }
        
        // The flag and the LOGIN notice come last, after both lists are complete.
        mbLoginDetails = true;
        OnlineInterfaceHandler.Instance.Receiver("Logged In", eONLINE_REQ_TYPE.LOGIN, null);
    }
    
    public bool GetIsLoginDetails()
    {
        return mbLoginDetails;
    }
    
    /// <summary>
    /// Stored status goes back to 0, so the next init asks for login again, and the login data is no
    /// longer ready. The LOGOUT notice goes out before the user and the lists are emptied.
    /// </summary>
    public void CallLogOut()
    {
        if (FB.IsLoggedIn)
        {
            FB.Logout();
        }
        PlayerPrefs.SetInt("LoggedInStatus", 0);
        mbLoginDetails = false;
        OnlineInterfaceHandler.Instance.Receiver("Logged Out", eONLINE_REQ_TYPE.LOGOUT, null);
        
        // The user is replaced with a fresh UserData, while the friend lists are emptied in place
        // and stay the same list objects.
        Current_User_Data = new UserData();
        while (App_FriendsList_Data.Count > 0)
        {
            App_FriendsList_Data.RemoveAt(0);
        }
        while (Non_App_FriendsList_Data.Count > 0)
        {
            Non_App_FriendsList_Data.RemoveAt(0);
        }
    }

    public void InviteBtnClick(string str)
    {
        // The JSON is stored first because the coroutine reads it only after the ping finishes.
        mInviteStr = str;
        StartCoroutine(CheckInternetConnectionInvite());    
    }
    /// <summary>
    /// The outer loop makes a single pass. Either the ping finishes within maxTime and CallInvite
    /// runs, or it times out and CallNoInternetConnection runs. Only completion is checked, not the
    /// ping's reply time.
    /// </summary>
    IEnumerator CheckInternetConnectionInvite()
    {
        float timeTaken = 0f;
        float maxTime = 2f;
        bool thereIsConnection = true;
         
        while (thereIsConnection == true)
        {
            // Only the reply from the set address matters.
            Ping testPing = new Ping(_pingAddress);
             
            
            timeTaken = 0f;
            
            while (!testPing.isDone)
            {
                // Time is summed from Time.deltaTime, one frame per yield; at 60 frames per second
                // the two-second limit is about 120 frames.
                timeTaken += Time.deltaTime;
                if (timeTaken > maxTime)
                {
                    // After this break timeTaken is above maxTime, so the success check below
                    // fails and the no-connection branch runs.
                    thereIsConnection = false;
                    Debug.Log("--No InterNet--" + timeTaken);
                    break;
                }
                yield return null;
            }
 
            if (timeTaken <= maxTime)
            {
                thereIsConnection = true;
                Debug.Log("--InterNet--");
                CallInvite(mInviteStr);
                break;
            }
             
            if (thereIsConnection == false)
            {
                CallNoInternetConnection();
                break;
            }
            yield return null;
        }
    }

    public void ShareBtnClick(string str)
    {
        mShareStr = str;
        StartCoroutine(CheckInternetConnectionShare());
    }
    /// <summary>
    /// Same ping check as CheckInternetConnectionInvite, ending in CallShareOnWall instead.
    /// </summary>
    IEnumerator CheckInternetConnectionShare()
    {
        float timeTaken = 0f;
        float maxTime = 2f;
        bool thereIsConnection = true;
     
        while (thereIsConnection == true)
        {
            Ping testPing = new Ping(_pingAddress);
             
            
            timeTaken = 0f;
            
            while (!testPing.isDone)
            {
                timeTaken += Time.deltaTime;
                if (timeTaken > maxTime)
                {
                    thereIsConnection = false;
                    Debug.Log("--No InterNet--" + timeTaken);
                    break;
                }
                yield return null;
            }
 
 
            if (timeTaken <= maxTime)
            {
                thereIsConnection = true;
                Debug.Log("--InterNet--");
                CallShareOnWall(mShareStr);
                break;
            }
             
            if (thereIsConnection == false)
            {
                CallNoInternetConnection();
                break;
            }
            yield return null;
        }
    }
    
    /// <summary>
    /// Expects a JSON object whose title, message, filters, data, maxRecipients and id fields hold
    /// strings. INVITE_FRIENDS is sent before parsing, so it goes out even when parsing fails;
    /// exceptions are only logged.
    /// </summary>
    public void CallInvite(string str)
    {
        try
        {
            OnlineInterfaceHandler.Instance.Receiver("Invite", eONLINE_REQ_TYPE.INVITE_FRIENDS, null);
            
            FBKit.JSONObject j = new FBKit.JSONObject(str);
            string title = j.GetField("title").str;
            // Set Title Here
            string mssg = j.GetField("message").str;
            // Set Message Here
            string filter = j.GetField("filters").str;
            // Set Filters Here
            string data = j.GetField("data").str;
            string maxRecipients = j.GetField("maxRecipients").str;
            string excludeIds = string.Empty;// Set FacebookIDs to Exclude Here
            string uID = j.GetField("id").str;

            // excludeIds is always empty here, so excludeIdArray is null and nobody is excluded.
            string[] excludeIdArray = excludeIds == string.Empty ? null : excludeIds.Split(',');
            int? recip;
            recip = null;
            // An empty maxRecipients leaves the limit null. Otherwise int.Parse must succeed,
            // turning "5" into 5; if it fails, the catch logs the error and no request is sent.
            if (j.GetField("maxRecipients").str != string.Empty)
            {
                recip = int.Parse(maxRecipients);
            }
            
            // An empty id sends an open request with no preset recipient; otherwise the request
            // goes to that one user.
            string[] arrayId = new string[1];
            arrayId[0] = uID;
            //if user Id is empty then invite open ended invitation
            if (uID == string.Empty)
            {
                FB.AppRequest(message: mssg,
                              to: null,
                              filters: filter,//["app_non_users"] or ["app_users"] or [user_ids]
                              excludeIds: excludeIdArray,
                              maxRecipients: recip,
                              data: data,
                              title: title, callback: null); 
            }
            else
            {
                FB.AppRequest(message: mssg,
                              to: arrayId,
                              filters: filter,//["app_non_users"] or ["app_users"] or [user_ids]
                              excludeIds: excludeIdArray,
                              maxRecipients: recip,
                              data: data,
                              title: title, callback: null); 
            }
        }
        catch (Exception ex)
        {
            Debug.Log(ex.ToString());
        }
    }

    /// <summary>
    /// Reads link, linkName, linkCaption and linkDescription from the JSON and posts them through
    /// FB.Feed. The other text arguments are empty and no callback is given. SHARE_ON_WALL is sent
    /// before parsing.
    /// </summary>
    public void CallShareOnWall(string str)
    {
        try
        {
            OnlineInterfaceHandler.Instance.Receiver("Share", eONLINE_REQ_TYPE.SHARE_ON_WALL, null);
            
            FBKit.JSONObject j = new FBKit.JSONObject(str);
            string link = j.GetField("link").str;
            string name = j.GetField("linkName").str;
            string linkcaption = j.GetField("linkCaption").str;
            string linkdescription = j.GetField("linkDescription").str;
            FB.Feed("",
                    link,
                    name,
                    linkcaption,
                    linkdescription,
                    "",
                    "",
                    "",
                    "",
                    "",
                    new Dictionary<string, string[]>(),
                    null
                    ); 
        }
        catch (Exception ex)
        {
            Debug.Log(ex.ToString());
        }
    }
    
    public void ShareScreenShot()
    {
        StartCoroutine(TakeScreenshot());
        Debug.Log("ShareScreenShot");
    }
    
    IEnumerator TakeScreenshot()
    {
        // Waiting for the end of the frame lets rendering finish, so ReadPixels copies the whole
        // finished screen into the RGB24 texture.
        yield return new WaitForEndOfFrame();
        var width = Screen.width;
        var height = Screen.height;
        var tex = new Texture2D(width, height, TextureFormat.RGB24, false);
        tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        tex.Apply();
        byte[] screenshot = tex.EncodeToPNG();
        // The texture is destroyed once it is encoded to PNG; only the byte array is uploaded, as
        // a form post to me/photos with no callback.
        Destroy(tex);
        var wwwForm = new WWWForm();
        wwwForm.AddBinaryData("image", screenshot, "InteractiveConsole.png");
        wwwForm.AddField("message", "herp derp.  I did a thing!  Did I do this right?");
        FB.API("me/photos", Facebook.HttpMethod.POST, null, wwwForm);
    }
    
    public bool GetIsLoggedIn()
    {
        return FB.IsLoggedIn;
    }
    
    public void CheckInternet()
    {
        StartCoroutine(TestConnection());
    }
    /// <summary>
    /// Same ping check as the invite and share handlers. On success it starts FB.Init if the SDK is
    /// not initialized yet, and otherwise goes straight to login.
    /// </summary>
    IEnumerator TestConnection()
    {
        float timeTaken = 0f;
        float maxTime = 2f;
        bool thereIsConnection = true;
     
        while (thereIsConnection == true)
        {
            Ping testPing = new Ping(_pingAddress);
             
            timeTaken = 0f;
            
            while (!testPing.isDone)
            {
                timeTaken += Time.deltaTime;
                if (timeTaken > maxTime)
                {
                    thereIsConnection = false;
                    Debug.Log("--No InterNet--" + timeTaken);
                    break;
                }
                yield return null;
            }
 
            if (timeTaken <= maxTime)
            {
                thereIsConnection = true;
                Debug.Log("--InterNet--");
                if (!FB.IsInitialized)
                {
                    CallFBInit();
                }
                else
                {
                    CallFBLogin();
                }
                break;
            }
             
            if (thereIsConnection == false)
            {
                CallNoInternetConnection();
                break;
            }
            yield return null;
        }
    }
    
    public void CallNoInternetConnection()
    {
        Debug.Log("====Check ur Internet Connection====");
        OnlineInterfaceHandler.Instance.Receiver("====Check ur Internet Connection====", eONLINE_REQ_TYPE.NO_INTERNET_CONNECTION, null);
    }



    #region Communication With Screens Game Events

    public string GetCurrentUserId()
    {
        return Current_User_Data._UserId;
    }

    /// <summary>
    /// Returns the app friends' IDs in list order with the current user's ID last; a null or empty
    /// ID becomes "0". For example, friends "a" and "" with user "u" give a, 0, u.
    /// </summary>
    public IList<string> GetAppFriendsIdsWithCurrentUserId()
    {
        IList<string> app_friends_ids = new List<string>();
        for (int i = 0; i < App_FriendsList_Data.Count; i++)
        {
            if (App_FriendsList_Data[i]._UserId == null || App_FriendsList_Data[i]._UserId == string.Empty)
            {
                app_friends_ids.Add("0");
            }
            else
            {
                app_friends_ids.Add(App_FriendsList_Data[i]._UserId);
            }
        }
        if (Current_User_Data._UserId == null || Current_User_Data._UserId == string.Empty)
        {
            app_friends_ids.Add("0");
        }
        else
        {
            app_friends_ids.Add(Current_User_Data._UserId);
        }
        return app_friends_ids;
    }

    /// <summary>
    /// These getters return the live lists, not copies.
    /// </summary>
    public IList<UserData> GetAppFriendsData()
    {
        return App_FriendsList_Data;
    }

    public IList<UserData> GetNonAppFriendsData()
    {
        return Non_App_FriendsList_Data;
    }

    public UserData GetCurrentUserData()
    {
        return Current_User_Data;
    }

    /// <summary>
    /// Builds a ranked list in score order. Rank is position + 1 in the built list, so scores with
    /// no matching friend use up no rank.
    /// </summary>
    public void SetSortedListofAppFriends(IList<ScoreData> Sorted_List_of_Friends)
    {
        IList<UserData> Updated_Friends_List = new List<UserData>();
        for (int i = 0; i < Sorted_List_of_Friends.Count; i++)
        {
            // Example: with scores f1 90, u 80, x 70, f2 60, where u is the current user and x
            // matches no friend, the result is f1 rank 1, u rank 2, f2 rank 3.
            if (Sorted_List_of_Friends[i]._ScoreUserId != Current_User_Data._UserId)
            {
                for (int j = 0; j < App_FriendsList_Data.Count; j++)
                {
                    // Every matching app friend is added, so a duplicated ID in
                    // App_FriendsList_Data gives two entries.
                    if (Sorted_List_of_Friends[i]._ScoreUserId == App_FriendsList_Data[j]._UserId)
                    {
                        UserData tempFriendData;
                        tempFriendData = new UserData();
                        tempFriendData._UserId = App_FriendsList_Data[j]._UserId;
                        tempFriendData._UserImageURL = App_FriendsList_Data[j]._UserImageURL;
                        tempFriendData._UserScore = Sorted_List_of_Friends[i]._Score;
                        tempFriendData._UserName = App_FriendsList_Data[j]._UserName;
                        tempFriendData._UserRank = Updated_Friends_List.Count + 1;
                        Updated_Friends_List.Add(tempFriendData);
                    }
                }
            }
            else
            {
                UserData tempFriendData;
                tempFriendData = new UserData();
                tempFriendData._UserId = Current_User_Data._UserId;
                tempFriendData._UserImageURL = Current_User_Data._UserImageURL;
                tempFriendData._UserScore = Sorted_List_of_Friends[i]._Score;
                tempFriendData._UserName = Current_User_Data._UserName;
                tempFriendData._UserRank = Updated_Friends_List.Count + 1;
                // The stored rank changes only when the current user's ID appears in the scores;
                // otherwise the old value stays.
                Current_User_Data._UserRank = tempFriendData._UserRank;
                Updated_Friends_List.Add(tempFriendData);
            }
        }

        // The built list goes wherever the interface's pending request type sends it; any other
        // type drops it. For GET_TOP_RANKER, an empty list sends nothing.
        if (OnlineInterfaceHandler.Instance.GetRequestType() == eONLINE_REQ_TYPE.GET_TOP_RANKING_LIST)
        {
            OnlineInterfaceHandler.Instance.Receiver(string.Empty, eONLINE_REQ_TYPE.GET_TOP_RANKING_LIST, Updated_Friends_List);
        }
        else if (OnlineInterfaceHandler.Instance.GetRequestType() == eONLINE_REQ_TYPE.GET_TOP_N_RANKING_LIST)
        {
            Set_List_of_N_Users(OnlineInterfaceHandler.Instance.GetNoofUserListNeeded(), Updated_Friends_List);
        }
        else if (OnlineInterfaceHandler.Instance.GetRequestType() == eONLINE_REQ_TYPE.GET_CURRENT_USER_RANK)
        {
            SetCurrentUserRank();
        }
        else if (OnlineInterfaceHandler.Instance.GetRequestType() == eONLINE_REQ_TYPE.GET_TOP_RANKER)
        {
            if (Updated_Friends_List.Count > 0)
                SetTopRanker(Updated_Friends_List);
        }
    }

    /// <summary>
    /// Sends, as text, the rank stored by the last ranking pass.
    /// </summary>
    void SetCurrentUserRank()
    {
        OnlineInterfaceHandler.Instance.Receiver(Current_User_Data._UserRank.ToString(), eONLINE_REQ_TYPE.GET_CURRENT_USER_RANK, null);
    }

    /// <summary>
    /// Sends the user's rank together with the whole ranked list, not only its first entry.
    /// </summary>
    void SetTopRanker(IList<UserData> TopFriendData)
    {
        Debug.Log("SetTopRanker");
        OnlineInterfaceHandler.Instance.Receiver(Current_User_Data._UserRank.ToString(), eONLINE_REQ_TYPE.GET_TOP_RANKER, TopFriendData);
    }

    /// <summary>
    /// A user ranked within the first N-1 gets the top N entries. Otherwise the top N-3 entries are
    /// followed by the entries just above, at and just below the user, the last one only if it
    /// exists. For example, N 5 and rank 8 of ten give ranks 1, 2, 7, 8, 9, while rank 10 of ten
    /// gives 1, 2, 9, 10.
    /// </summary>
    void Set_List_of_N_Users(int N, IList<UserData> Sorted_List_of_Friends)
    {
        Debug.Log("N == " + N);
        IList<UserData> updatedList = new List<UserData>();
        if (Current_User_Data._UserRank <= N - 1)
        {
            for (int i = 0; i < N && i < Sorted_List_of_Friends.Count; i++)
            {
                updatedList.Add(Sorted_List_of_Friends[i]);
            }
        }
        else
        {
            for (int i = 0; i < N - 3 && i < Sorted_List_of_Friends.Count; i++)
            {
                updatedList.Add(Sorted_List_of_Friends[i]);
            }
            updatedList.Add(Sorted_List_of_Friends[Current_User_Data._UserRank - 2]);
            updatedList.Add(Sorted_List_of_Friends[Current_User_Data._UserRank - 1]);
            if (Sorted_List_of_Friends.Count > Current_User_Data._UserRank)
                updatedList.Add(Sorted_List_of_Friends[Current_User_Data._UserRank]);
        }
        OnlineInterfaceHandler.Instance.Receiver(string.Empty, eONLINE_REQ_TYPE.GET_TOP_N_RANKING_LIST, updatedList);
    }
    #endregion
}
