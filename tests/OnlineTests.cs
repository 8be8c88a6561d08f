using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Facebook;
using FBKit;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>The TestOnline scene: Facebook login, invites and shares, scores and the leaderboard table.</summary>
public class OnlineTests
{
	static OnlineSocialHandler Social { get { return OnlineSocialHandler.Instance; } }

	/// <summary>What a prints on stdout (Debug.Log).</summary>
	static string Out(System.Action a)
	{
		TextWriter old = System.Console.Out;
		StringWriter w = new StringWriter();
		System.Console.SetOut(w);
		try { a(); }
		finally { System.Console.SetOut(old); }
		return w.ToString();
	}

	static string Data(string json)
	{
		string path = Path.Combine(Path.GetTempPath(), "online-test-" + System.Guid.NewGuid() + ".json");
		File.WriteAllText(path, json);
		return path;
	}

	/// <summary>Sends a request with its own callback, as a missing menu would; the reply text and rows.</summary>
	static IList<UserData> Ask(eONLINE_REQ_TYPE type, string str, out string reply)
	{
		string r = null;
		IList<UserData> rows = null;
		OnlineInterfaceHandler.Instance.SendRequest(type, str, (s, t, d) => { r = s; rows = d; }, "Score");
		reply = r;
		return rows;
	}

	/// <summary>Last digit of each id (the sample ids end in 1-5).</summary>
	static string Ids(IList<UserData> rows)
	{
		return string.Join(",", rows.Select(u => u._UserId.Substring(u._UserId.Length - 1)));
	}

	static List<T> Rows<T>(string name) where T : Component
	{
		return Scene.All(name).Select(c => c.GetComponent<T>()).OrderByDescending(c => c.transform.position.y).ToList();
	}

	static string Texts(List<CFBCell> rows)
	{
		return string.Join(",", rows.Select(c => c._Textfield1.text + "|" + c._Textfield2.text + "|" + c._Textfield3.text));
	}

	static GameObject TablePrefab()
	{
		return Scene.All("TestOnline")[0].GetComponent<TestOnline>()._TableView;
	}

	/// <summary>Signs in as user 1 with friends 2-7 (installed), 8 (installed false), 9 (no "installed"); scores: 2 700,
	/// 3 600, 4 500, 1 400, 6 300, 7 200 (5 none).</summary>
	static void Friends()
	{
		Scene.Online();
		string f = "";
		for (int i = 2; i <= 9; i++)
			f += ",{\"id\":\"" + i + "\",\"name\":\"F" + i + "\"" + (i < 8 ? ",\"installed\":true}" : i == 8 ? ",\"installed\":false}" : "}");
		FB.DataFile = Data("{\"user\":{\"id\":\"1\",\"name\":\"Me\"},\"friends\":[" + f.Substring(1) + "]}");
		ScoreServer.DataFile = Data("{\"1\":{\"Score\":400},\"2\":{\"Score\":700},\"3\":{\"Score\":600},\"4\":{\"Score\":500},\"6\":{\"Score\":300},\"7\":{\"Score\":200}}");
		Scene.Type("click 50 25");
	}

	[Fact]
	public void Login()
	{
		Scene.Online();
		Assert.Contains("Receiver LOGIN Logged In", Out(() => Scene.Type("click 50 25")));
		Assert.True(Social.GetIsLoginDetails());
		Assert.Equal("Alex Player", Social.GetCurrentUserData()._UserName);
		Assert.Equal(3, Social.GetAppFriendsData().Count);
		Assert.Equal("Lee Goalie", Social.GetNonAppFriendsData().Single()._UserName);
		Assert.Equal(2, PlayerPrefs.GetInt("LoggedInStatus"));
	}

	/// <summary>Runs the start in online mode on a device (its temp folder holds PlayerPrefs' file); what it prints.</summary>
	static string Start(string device, params string[] lines)
	{
		ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + Path.Combine(System.AppContext.BaseDirectory, "Example.dll") + "\" online");
		start.RedirectStandardInput = start.RedirectStandardOutput = true;
		start.Environment["TMPDIR"] = device;
		using (Process p = Process.Start(start))
		{
			p.StandardInput.Write(string.Join("\n", lines) + "\n");
			p.StandardInput.Close();
			string output = p.StandardOutput.ReadToEnd();
			p.WaitForExit();
			return output;
		}
	}

	[Fact]
	public void SessionKeptOnDevice()
	{
		string device = Directory.CreateTempSubdirectory("device-").FullName;
		Assert.Contains("==Log In==", Start(device, "click 50 25"));
		// A new start finds the session: LOGIN without a second FB.Login, and the table of the friends.
		string again = Start(device, "click 50 25", "click 50 280", "wait 0.1");
		Assert.Contains("Receiver LOGIN Logged In", again);
		Assert.DoesNotContain("==Log In==", again);
		Assert.Contains("Sam Keeper", File.ReadAllText(Path.Combine(device, "PlayerPrefs.json")));
		// After a logout the next start asks FB.Login again.
		Start(device, "click 50 25", "click 155 25");
		Assert.Contains("==Log In==", Start(device, "click 50 25"));
	}

	[Fact]
	public void NoConnection()
	{
		Scene.Online();
		Social._pingAddress = "256.1.1.1";
		string early = Out(() => Scene.Type("click 50 25", "wait 1.9"));
		string late = Out(() => Scene.Type("wait 0.2"));
		Assert.DoesNotContain("NO_INTERNET_CONNECTION", early);
		Assert.Contains("Receiver NO_INTERNET_CONNECTION", late);
		Assert.False(Social.GetIsLoginDetails());
	}

	[Fact]
	public void Logout()
	{
		Scene.Online();
		Scene.Type("click 50 25", "click 50 280");
		Assert.Single(Scene.All("TableView(Clone)"));
		Scene.Type("click 155 25");
		Assert.Empty(Scene.All("TableView(Clone)"));
		Assert.Empty(Social.GetAppFriendsData());
		Assert.Empty(Social.GetNonAppFriendsData());
		Assert.False(FB.IsLoggedIn);
		Assert.Equal(0, PlayerPrefs.GetInt("LoggedInStatus"));
		// With the session gone the profile request fails, and the caller hears of it.
		Assert.Contains("Receiver NO_INTERNET_CONNECTION", Out(() => OnlineInterfaceHandler.Instance.SendRequest(eONLINE_REQ_TYPE.LOAD_USER_DETAILS, string.Empty)));
	}

	[Fact]
	public void InviteAndShare()
	{
		Scene.Online();
		Scene.Type("click 50 25");
		string log = Out(() =>
		{
			Scene.Type("click 50 76", "click 50 127");
			OnlineInterfaceHandler.Instance.SendRequest(eONLINE_REQ_TYPE.SHARE_SCREEN_SHOT_ON_WALL, string.Empty);
			EngineHost.Frame();
		});
		Assert.Matches("FB.AppRequest: message=Play this game to= .* maxRecipients=150 .* title=Invitation", log);
		Assert.Contains("FB.Feed: toId= link=https://www.dumadugames.example linkName=Melvinor Games", log);
		Match photo = Regex.Match(log, @"FB.API POST me/photos: image=InteractiveConsole.png \((\d+) bytes\) message=");
		Assert.True(photo.Success, log);
		Assert.True(int.Parse(photo.Groups[1].Value) > 100);
	}

	[Fact]
	public void Scores()
	{
		Scene.Online();
		ScoreServer.DataFile = Data("{\"100000000000002\":{\"Score\":99999},\"100000000000003\":{\"Score\":\"75\"}}");
		Scene.Type("click 50 25", "click 50 178");
		Assert.Equal("12345", ScoreServer.GetValue("100000000000001", "Score"));
		Assert.Contains("Receiver GET_VALUE_FOR_KEY_FROM_SERVER 12345", Out(() => Scene.Type("click 50 229")));
		string reply;
		IList<UserData> top = Ask(eONLINE_REQ_TYPE.GET_TOP_RANKING_LIST, "", out reply);
		Assert.Equal("Sam Keeper 99999 1,Alex Player 12345 2,Jo Striker 75 3", string.Join(",", top.Select(u => u._UserName + " " + u._UserScore + " " + u._UserRank)));
		Assert.Equal("2,1,3", Ids(Ask(eONLINE_REQ_TYPE.GET_TOP_N_RANKING_LIST, "5", out reply)));
		Ask(eONLINE_REQ_TYPE.GET_CURRENT_USER_RANK, "", out reply);
		Assert.Equal("2", reply);
		Assert.Equal("Sam Keeper", Ask(eONLINE_REQ_TYPE.GET_TOP_RANKER, "", out reply)[0]._UserName);
		Assert.Equal("2", reply);
	}

	[Fact]
	public void Leaderboard()
	{
		Scene.Online();
		Scene.Type("click 50 25", "click 50 280", "wait 0.1");
		string rows = Texts(Rows<CFBCell>("FBCell(Clone)"));
		Assert.Equal("Sam Keeper|Score:340| 1,Alex Player|Score:120| 2,Jo Striker|Score:75| 3", rows);
		// The pictures are the stand-in's 200x200 PNGs (the texture starts at 256x256).
		Assert.All(Rows<CFBCell>("FBCell(Clone)"), c => Assert.Equal(200, c._ImageField1.renderer.material.mainTexture.width));
		// Offline: in a new scene, a table made from the prefab refills from the device.
		GameScene.LoadOnline();
		Object.Instantiate(TablePrefab());
		EngineHost.Frame();
		Assert.Equal(rows, Texts(Rows<CFBCell>("FBCell(Clone)")));
	}

	[Fact]
	public void FriendRows()
	{
		Scene.Online();
		GameObject table = (GameObject)Object.Instantiate(TablePrefab());
		table.GetComponent<FBTableViewDelegate>().OnReceivedData(
			"[{\"Name\":\"Lee Goalie\",\"Score\":\"Invite\",\"UserId\":\"u5\",\"Image\":\"\"},{\"Name\":\"Kim Back\",\"Score\":\"Accept\",\"UserId\":\"u6\",\"Image\":\"\"},{\"Name\":\"Ola\",\"Score\":\"\",\"UserId\":\"u7\",\"Image\":\"\"}]", 1);
		EngineHost.Frame();
		List<CFBFriendListCell> rows = Rows<CFBFriendListCell>("FBFriendCell(Clone)");
		Assert.Equal("Lee Goalie Invite,Kim Back Accept,Ola ", string.Join(",", rows.Select(c => c._Textfield1.text + " " + c._Textfield2.text)));
		Camera cam = table.GetComponent<CTableView>()._TableViewCam.camera;
		Assert.Equal("u5", Press(cam, Scene.All("AcceptBtn").OrderByDescending(b => b.transform.position.y).First()));
		Assert.Equal("u6", Press(cam, Scene.All("InviteBtn").OrderByDescending(b => b.transform.position.y).ElementAt(1)));
	}

	/// <summary>What a press on the button, seen through the table camera, prints.</summary>
	static string Press(Camera cam, GameObject button)
	{
		Vector3 p = cam.WorldToScreenPoint(button.transform.position);
		string at = " " + p.x.ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + p.y.ToString(System.Globalization.CultureInfo.InvariantCulture);
		return Out(() => Scene.Type("press" + at, "release" + at)).Trim();
	}

	[Fact]
	public void TopNInsideAndOutside()
	{
		Friends();
		string r;
		// Rank 4 within the first N-1: the first N.
		Assert.Equal("2,3,4,1,6", Ids(Ask(eONLINE_REQ_TYPE.GET_TOP_N_RANKING_LIST, "5", out r)));
		// Outside: the first N-3, then the ranks above, at and below the user.
		Assert.Equal("2,4,1,6", Ids(Ask(eONLINE_REQ_TYPE.GET_TOP_N_RANKING_LIST, "4", out r)));
		// Last: nobody below.
		OnlineInterfaceHandler.Instance.SendRequest(eONLINE_REQ_TYPE.UPDATE_VALUE_TO_SERVER, "1", null, "Score");
		Assert.Equal("2,7,1", Ids(Ask(eONLINE_REQ_TYPE.GET_TOP_N_RANKING_LIST, "4", out r)));
		// A friend without an id is asked for as "0"; its score matches no friend and takes no rank.
		FB.DataFile = Data("{\"user\":{\"id\":\"1\",\"name\":\"Me\"},\"friends\":[{\"id\":\"\",\"name\":\"F0\",\"installed\":true},{\"id\":\"2\",\"name\":\"F2\",\"installed\":true},{\"id\":\"3\",\"name\":\"F3\",\"installed\":true}]}");
		ScoreServer.DataFile = Data("{\"0\":{\"Score\":900},\"1\":{\"Score\":100},\"2\":{\"Score\":800},\"3\":{\"Score\":700}}");
		Scene.Type("click 50 25");
		Assert.Equal("3,1", Ids(Ask(eONLINE_REQ_TYPE.GET_TOP_N_RANKING_LIST, "3", out r)));
		Ask(eONLINE_REQ_TYPE.GET_CURRENT_USER_RANK, "", out r);
		Assert.Equal("3", r);
	}

	[Fact]
	public void InstalledSplit()
	{
		Friends();
		// A second login rebuilds the lists.
		Scene.Type("click 50 25");
		Assert.Equal("2,3,4,5,6,7", Ids(Social.GetAppFriendsData()));
		Assert.Equal("8,9", Ids(Social.GetNonAppFriendsData()));
	}

	[Fact]
	public void Json()
	{
		JSONObject o = new JSONObject("{\"url\":\"http:\\/\\/a\\/p.png\",\"q\":\"say \\\"hi\\\"\",\"n\":[1]}");
		Assert.Null(o.GetField("missing"));
		Assert.False(o.HasField("missing"));
		Assert.Null(o.GetField("n").GetField("x"));
		Assert.Equal("http:\\/\\/a\\/p.png", o.GetField("url").str);
		Assert.Equal("say \\\"hi\\\"", o.GetField("q").str);
		// Text as written is not escaped twice; bare quotes and backslashes are.
		JSONObject copy = new JSONObject();
		copy.AddField("url", o.GetField("url").str);
		copy.AddField("raw", "a\"b\\c");
		Assert.Equal("{\"url\":\"http:\\/\\/a\\/p.png\",\"raw\":\"a\\\"b\\\\c\"}", copy.print());
		// Login rebuilds the Graph API's "http:\/\/..." picture URLs from the kept backslashes.
		Scene.Online();
		Scene.Type("click 50 25");
		Assert.Matches(@"^http://127\.0\.0\.1:\d+/pictures/100000000000001\.png$", Social.GetCurrentUserData()._UserImageURL);
		Assert.Matches(@"^http://127\.0\.0\.1:\d+/pictures/100000000000002\.png$", Social.GetAppFriendsData()[0]._UserImageURL);
		// An id with a '/' gives one more.
		FB.DataFile = Data("{\"user\":{\"id\":\"u/1\",\"name\":\"Me\"},\"friends\":[]}");
		Scene.Type("click 155 25", "click 50 25");
		Assert.Matches(@"^http://127\.0\.0\.1:\d+/pictures/u/1\.png$", Social.GetCurrentUserData()._UserImageURL);
	}

	[Fact]
	public void EmptyList()
	{
		Scene.Online();
		ScoreServer.DataFile = null;
		Scene.Type("click 50 25", "click 50 280", "wait 0.1");
		List<CFBCell> rows = Rows<CFBCell>("FBCell(Clone)");
		Assert.Equal(6, rows.Count);
		Assert.All(rows, c =>
		{
			Assert.Equal("NO STATS TODAY", c._Textfield1.text);
			Assert.Null(c._ImageField1.renderer.material.mainTexture);
		});
	}

	[Fact]
	public void RankingOrder()
	{
		Scene.Online();
		// Text compares by value; a value that is no number, and a friend without the game, are left out.
		ScoreServer.DataFile = Data("{\"100000000000001\":{\"Score\":\"9\"},\"100000000000002\":{\"Score\":\"100\"},\"100000000000003\":{\"Score\":\"x\"},\"100000000000004\":{\"Score\":10},\"100000000000005\":{\"Score\":999}}");
		Scene.Type("click 50 25");
		string r;
		IList<UserData> top = Ask(eONLINE_REQ_TYPE.GET_TOP_RANKING_LIST, "", out r);
		Assert.Equal("2,4,1", Ids(top));
		Assert.Equal("1,2,3", string.Join(",", top.Select(u => u._UserRank)));
	}
}
