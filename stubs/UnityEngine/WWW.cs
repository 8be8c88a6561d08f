// Stand-in for the Unity engine: WWW (a real download of an http(s) or file URL, started at once on a task)
// and WWWForm (fields kept for the Facebook stand-in to print).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		readonly Task mFetch;
		byte[] mBytes = new byte[0];
		string mError;

		public WWW(string url)
		{
			mFetch = Task.Run(async () =>
			{
				try
				{
					Uri uri = new Uri(url);
					if (uri.IsFile)
						mBytes = File.ReadAllBytes(uri.LocalPath);
					else if (uri.Scheme == "http" || uri.Scheme == "https")
					{
						using (HttpResponseMessage r = await client.GetAsync(uri))
						{
							mBytes = await r.Content.ReadAsByteArrayAsync();
							if (!r.IsSuccessStatusCode) mError = (int)r.StatusCode + " " + r.ReasonPhrase;
						}
					}
					else mError = "Unsupported URL: " + url;
				}
				catch (Exception e) { mError = e.Message; }
			});
		}

		/// <summary>Blocks until the fetch has ended (the coroutine scheduler calls it; it costs no frame time).</summary>
		internal void Wait() { try { mFetch.Wait(); } catch (AggregateException) { } }

		public bool isDone { get { return mFetch.IsCompleted; } }
		/// <summary>Null when the fetch went well; the reason otherwise. The getters below wait for the fetch.</summary>
		public string error { get { Wait(); return mError; } }
		public byte[] bytes { get { Wait(); return mBytes; } }
		public string text { get { Wait(); return Encoding.UTF8.GetString(mBytes); } }
		/// <summary>A new texture from the PNG/JPEG data (8x8 blank when it is no image).</summary>
		public Texture2D texture { get { Texture2D t = new Texture2D(8, 8); LoadImageIntoTexture(t); return t; } }

		/// <summary>Replaces tex's size (and PNG pixels) with the downloaded image's.</summary>
		public void LoadImageIntoTexture(Texture2D tex) { tex.LoadImage(bytes); }

		/// <summary>Lets go of the downloaded data.</summary>
		public void Dispose() { Wait(); mBytes = new byte[0]; }
	}

	public class WWWForm
	{
		/// <summary>One form entry: a text field (value) or binary data (data, fileName).</summary>
		public class Field
		{
			public readonly string name, value, fileName;
			public readonly byte[] data;
			internal Field(string name, string value, byte[] data, string fileName) { this.name = name; this.value = value; this.data = data; this.fileName = fileName; }
		}

		readonly List<Field> mFields = new List<Field>();

		public void AddField(string fieldName, string value) { mFields.Add(new Field(fieldName, value, null, null)); }
		public void AddBinaryData(string fieldName, byte[] contents, string fileName = null) { mFields.Add(new Field(fieldName, null, contents, fileName)); }

		/// <summary>The entries in the order they were added.</summary>
		public ReadOnlyCollection<Field> fields { get { return mFields.AsReadOnly(); } }
	}
}
