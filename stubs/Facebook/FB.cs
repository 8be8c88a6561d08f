// Stand-in for the Facebook SDK (a sign-in service): the user and friends come from the JSON file FB.DataFile
// names; Graph API answers are written like the real ones ('/' as '\/'); pictures are blank PNGs served on
// 127.0.0.1; photo posts, app requests and feed posts are only printed. Callbacks are called at once. The session
// is kept on the device (PlayerPrefs), as the SDK keeps its token, and Init restores it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;
using UnityEngine;

namespace Facebook
{
	public delegate void InitDelegate();
	public delegate void HideUnityDelegate(bool isUnityShown);
	public delegate void FacebookDelegate(FBResult result);
	public enum HttpMethod { GET, POST, DELETE }

	public class FBResult
	{
		public string Error;
		public string Text;
	}

	public static class FB
	{
		/// <summary>JSON: {"user":{"id":"1","name":"A"},"friends":[{"id":"2","name":"B","installed":true},...]}.</summary>
		public static string DataFile;
		public static bool IsInitialized { get; private set; }
		public static bool IsLoggedIn { get; private set; }
		public static string AccessToken { get; private set; } = "";

		/// <summary>The device's key for the logged-in user's id.</summary>
		const string SessionKey = "FacebookStandInUserId";
		static string mUserId, mUserName;
		static int mPort, mPosts;

		public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null, string authResponse = null)
		{
			IsInitialized = true;
			// The session kept on the device comes back while its user is still the data file's user.
			if (PlayerPrefs.HasKey(SessionKey)) SignIn(PlayerPrefs.GetString(SessionKey));
			if (onInitComplete != null) onInitComplete();
		}

		/// <summary>Logs in as the data file's user; an error result when there is none (or Init was not called).</summary>
		public static void Login(string scope = "", FacebookDelegate callback = null)
		{
			if (!IsInitialized) { Reply(callback, "FB.Init() has not been called", null); return; }
			if (!SignIn(null))
			{
				IsLoggedIn = false; AccessToken = "";
				Reply(callback, "Login failed: no user", null);
				return;
			}
			Reply(callback, null, "{\"is_logged_in\":true,\"user_id\":" + Str(mUserId) + ",\"access_token\":" + Str(AccessToken) + "}");
		}

		public static void Logout() { IsLoggedIn = false; AccessToken = ""; PlayerPrefs.DeleteKey(SessionKey); }

		/// <summary>Signs in as the data file's user, kept on the device; false when there is none or, given onlyId,
		/// when it has another id.</summary>
		static bool SignIn(string onlyId)
		{
			JsonElement user;
			using (JsonDocument doc = Load())
			{
				if (doc == null || !doc.RootElement.TryGetProperty("user", out user) || user.ValueKind != JsonValueKind.Object || Id(user) == null
					|| (onlyId != null && Id(user) != onlyId))
					return false;
				mUserId = Id(user);
				mUserName = Name(user);
			}
			IsLoggedIn = true;
			AccessToken = "StandInToken" + mUserId;
			PlayerPrefs.SetString(SessionKey, mUserId);
			return true;
		}

		/// <summary>GET: the two queries OnlineSocialHandler sends; POST: "me/photos" (printed). Anything else, a wrong
		/// token or not logged in: an error result.</summary>
		public static void API(string query, HttpMethod method, FacebookDelegate callback = null, WWWForm formData = null)
		{
			if (!IsLoggedIn) { Reply(callback, "Not logged in", null); return; }
			if (method == HttpMethod.POST && query == "me/photos")
			{
				StringBuilder s = new StringBuilder("FB.API POST me/photos:");
				if (formData != null)
					foreach (WWWForm.Field f in formData.fields)
						s.Append(" " + f.name + "=" + (f.data == null ? f.value : f.fileName + " (" + f.data.Length + " bytes)"));
				Debug.Log(s.ToString());
				Reply(callback, null, "{\"id\":" + Str((++mPosts).ToString()) + "}");
				return;
			}
			const string userQuery = "/me?fields=name,picture.type(large)", friendsQuery = "/me?fields=friends.fields(name,id,picture.type(large),installed)";
			int t = query.IndexOf("&access_token=", StringComparison.Ordinal);
			string path = t < 0 ? query : query.Substring(0, t);
			if (method != HttpMethod.GET || t < 0 || (path != userQuery && path != friendsQuery)) { Reply(callback, "Unknown query: " + method + " " + query, null); return; }
			if (query.Substring(t + 14) != AccessToken) { Reply(callback, "Invalid OAuth access token.", null); return; }
			if (path == userQuery)
			{
				Reply(callback, null, "{\"id\":" + Str(mUserId) + ",\"name\":" + Str(mUserName) + "," + Picture(mUserId) + "}");
				return;
			}
			List<string> rows = new List<string>();
			using (JsonDocument doc = Load())
			{
				JsonElement friends;
				if (doc != null && doc.RootElement.TryGetProperty("friends", out friends) && friends.ValueKind == JsonValueKind.Array)
					foreach (JsonElement f in friends.EnumerateArray())
					{
						JsonElement inst;
						bool installed = f.TryGetProperty("installed", out inst) && inst.ValueKind == JsonValueKind.True;
						rows.Add("{\"name\":" + Str(Name(f)) + ",\"id\":" + Str(Id(f)) + "," + Picture(Id(f)) + (installed ? ",\"installed\":true}" : "}"));
					}
			}
			Reply(callback, null, "{\"friends\":{\"data\":[" + string.Join(",", rows) + "]},\"id\":" + Str(mUserId) + "}");
		}

		/// <summary>Prints the request; its result names the recipients.</summary>
		public static void AppRequest(string message, string[] to = null, string filters = "", string[] excludeIds = null,
			int? maxRecipients = null, string data = "", string title = "", FacebookDelegate callback = null)
		{
			if (!IsLoggedIn) { Reply(callback, "Not logged in", null); return; }
			Debug.Log("FB.AppRequest: message=" + message + " to=" + List(to) + " filters=" + filters + " excludeIds=" + List(excludeIds)
				+ " maxRecipients=" + maxRecipients + " data=" + data + " title=" + title);
			Reply(callback, null, "{\"request\":\"1\",\"to\":[" + string.Join(",", (to ?? new string[0]).Select(Str)) + "]}");
		}

		/// <summary>Prints the wall post.</summary>
		public static void Feed(string toId = "", string link = "", string linkName = "", string linkCaption = "",
			string linkDescription = "", string picture = "", string mediaSource = "", string actionName = "",
			string actionLink = "", string reference = "", Dictionary<string, string[]> properties = null,
			FacebookDelegate callback = null)
		{
			if (!IsLoggedIn) { Reply(callback, "Not logged in", null); return; }
			Debug.Log("FB.Feed: toId=" + toId + " link=" + link + " linkName=" + linkName + " linkCaption=" + linkCaption
				+ " linkDescription=" + linkDescription + " picture=" + picture + " mediaSource=" + mediaSource + " actionName=" + actionName
				+ " actionLink=" + actionLink + " reference=" + reference
				+ " properties=" + (properties == null ? "" : string.Join(",", properties.Select(p => p.Key + ":" + List(p.Value)))));
			Reply(callback, null, "{\"post_id\":" + Str(mUserId + "_" + (++mPosts)) + "}");
		}

		static void Reply(FacebookDelegate callback, string error, string text)
		{
			if (callback != null) callback(new FBResult { Error = error, Text = text });
		}

		static JsonDocument Load()
		{
			if (DataFile == null || !File.Exists(DataFile)) return null;
			return JsonDocument.Parse(File.ReadAllText(DataFile));
		}

		static string Id(JsonElement e) { JsonElement v; return !e.TryGetProperty("id", out v) ? null : v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText(); }
		static string Name(JsonElement e) { JsonElement v; return e.TryGetProperty("name", out v) && v.ValueKind == JsonValueKind.String ? v.GetString() : ""; }
		static string List(string[] a) { return a == null ? "" : string.Join(",", a); }

		/// <summary>A JSON string as the Graph API wrote them: quotes, backslashes, control characters and '/' escaped.</summary>
		static string Str(string s)
		{
			StringBuilder b = new StringBuilder("\"");
			foreach (char c in s ?? "")
			{
				if (c == '"' || c == '\\' || c == '/') b.Append('\\').Append(c);
				else if (c < ' ') b.Append("\\u").Append(((int)c).ToString("x4"));
				else b.Append(c);
			}
			return b.Append('"').ToString();
		}

		static string Picture(string id)
		{
			return "\"picture\":{\"data\":{\"url\":" + Str("http://127.0.0.1:" + PictureServer() + "/pictures/" + id + ".png") + "}}";
		}

		/// <summary>Starts (once) the server of /pictures/ID.png (a blank 200x200 PNG) on a free port; returns the port.</summary>
		static int PictureServer()
		{
			if (mPort != 0) return mPort;
			byte[] png = new Texture2D(200, 200).EncodeToPNG();
			HttpListener listener = null;
			for (int attempt = 0; listener == null; attempt++)
			{
				TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				int port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
				try
				{
					listener = new HttpListener();
					listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
					listener.Start();
					mPort = port;
				}
				catch (Exception) { listener = null; if (attempt > 5) throw; }
			}
			Thread serve = new Thread(() =>
			{
				while (true)
					try
					{
						HttpListenerContext c = listener.GetContext();
						string p = c.Request.Url.AbsolutePath;
						bool ok = p.StartsWith("/pictures/") && p.EndsWith(".png");
						c.Response.StatusCode = ok ? 200 : 404;
						c.Response.ContentType = "image/png";
						if (ok) c.Response.OutputStream.Write(png, 0, png.Length);
						c.Response.Close();
					}
					catch (Exception) { }
			});
			serve.IsBackground = true;
			serve.Start();
			return mPort;
		}
	}
}
