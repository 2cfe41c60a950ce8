// Stand-in for Unity's WWW and WWWForm over .NET's HTTP client, AssetBundle (blank sounds), and the Android Java bridge, which records its calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	// The request runs on a task; coroutines that yield it wait for isDone.
	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient();

		public readonly string url;
		byte[] data = new byte[0];
		string failure;
		volatile bool done;

		public WWW (string url) : this(url, null, null) {}
		public WWW (string url, WWWForm form) : this(url, form.data, form.headers) {}

		// GET without postData, else POST of postData with the headers.
		public WWW (string url, byte[] postData, Hashtable headers)
		{
			this.url = url;
			if (!StandIn.Online)
			{
				failure = "no network";
				done = true;
				return;
			}
			HttpRequestMessage request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
			if (postData != null)
				request.Content = new ByteArrayContent(postData);
			if (headers != null)
				foreach (DictionaryEntry h in headers)
					if (!request.Headers.TryAddWithoutValidation((string)h.Key, (string)h.Value) && request.Content != null)
						request.Content.Headers.TryAddWithoutValidation((string)h.Key, (string)h.Value);
			Task.Run(async () => {
				try
				{
					using (HttpResponseMessage response = await client.SendAsync(request))
					{
						data = await response.Content.ReadAsByteArrayAsync();
						if (!response.IsSuccessStatusCode)
							failure = (int)response.StatusCode + " " + response.ReasonPhrase;
					}
				}
				catch (Exception e)
				{
					failure = e.Message;
				}
				done = true;
			});
		}

		public bool isDone { get { return done; } }
		public string error { get { return failure; } }
		public string text { get { return Encoding.UTF8.GetString(data); } }

		// The PNG received; a blank placeholder when it is not one.
		public Texture2D texture
		{
			get
			{
				Texture2D t = new Texture2D();
				t.LoadImage(data);
				return t;
			}
		}

		public void Dispose () {}

		public static string EscapeURL (string s) { return Uri.EscapeDataString(s).Replace("%20", "+"); }
	}

	public class WWWForm
	{
		readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField (string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }

		public byte[] data { get { return Encoding.UTF8.GetBytes(string.Join("&", fields.Select(f => WWW.EscapeURL(f.Key) + "=" + WWW.EscapeURL(f.Value)))); } }
		public Hashtable headers { get { return new Hashtable { { "Content-Type", "application/x-www-form-urlencoded" } }; } }
	}

	// Every asset the scripts load from a bundle is a sound: a blank clip of the name asked.
	public class AssetBundle : Object
	{
		bool unloaded;

		public static AssetBundle CreateFromFile (string path) { return new AssetBundle { name = path }; }

		public Object Load (string name) { return unloaded ? null : new AudioClip { name = name }; }
		public void Unload (bool unloadAllLoadedObjects) { unloaded = true; }
	}

	public class AndroidJavaObject
	{
		readonly string name;

		internal AndroidJavaObject (string name) { this.name = name; }

		public void CallStatic (string methodName, params object[] args)
		{
			StandIn.Record("java: " + name + "." + methodName + "(" + string.Join(", ", args) + ")");
		}

		// The static field as a recording object named after it.
		public T GetStatic<T> (string fieldName) { return (T)(object)new AndroidJavaObject(name + "." + fieldName); }

		public override string ToString () { return name; }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass (string className) : base(className) {}
	}
}
