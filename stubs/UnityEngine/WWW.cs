// Stand-in for Unity's legacy WWW, WWWForm, AssetBundle and Caching. Requests are real HTTP; the hosts
// that the code names (*.example) are pointed at the servers stand-in by Host.ServerAddress, and no other
// address is called. A request completes when it is made, so `yield return www` resumes on the next frame.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using UnityEngine.Headless;

namespace UnityEngine
{
	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
	}

	public class WWW : IDisposable
	{
		static readonly HttpClient sClient = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		byte[] mBytes = new byte[0];

		public string url { get; private set; }
		public string error { get; private set; }
		public bool isDone { get; private set; }
		public float progress { get { return isDone ? 1f : 0f; } }
		public string text { get { return Encoding.UTF8.GetString(mBytes); } }
		public AssetBundle assetBundle { get { return error == null ? new AssetBundle(url, mBytes) : null; } }

		public WWW(string url) : this(url, (WWWForm)null) { }

		public WWW(string url, WWWForm form)
		{
			this.url = url;
			try
			{
				Uri target = Redirect(url);
				HttpResponseMessage response = form == null
					? sClient.GetAsync(target).GetAwaiter().GetResult()
					: sClient.PostAsync(target, new FormUrlEncodedContent(form.fields)).GetAwaiter().GetResult();
				mBytes = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
				if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e)
			{
				error = e is HttpRequestException || e is OperationCanceledException ? "Cannot connect to destination host" : e.Message;
			}
			isDone = true;
		}

		/// <summary>The code's hosts (*.example) go to the servers stand-in; any other host is not called.</summary>
		static Uri Redirect(string url)
		{
			Uri uri = new Uri(url);
			if (!uri.Host.EndsWith(".example")) throw new HttpRequestException("no network");
			return new Uri("http://" + Host.ServerAddress + uri.PathAndQuery);
		}

		public static WWW LoadFromCacheOrDownload(string url, int version)
		{
			var www = new WWW(url);
			if (www.error == null) Caching.cached[url] = version;
			return www;
		}

		public static string EscapeURL(string s) { return Uri.EscapeDataString(s ?? ""); }

		public void Dispose() { }
	}

	public class AssetBundle : Object
	{
		readonly byte[] mBytes;
		internal AssetBundle(string url, byte[] bytes) { name = url; mBytes = bytes; }
		public Object LoadAsset(string assetName, Type type) { return new TextAsset(Encoding.UTF8.GetString(mBytes)) { name = assetName }; }
		public void Unload(bool unloadAllLoadedObjects) { }
	}

	public static class Caching
	{
		internal static readonly Dictionary<string, int> cached = new Dictionary<string, int>();
		public static bool ready { get { return true; } }
		public static bool CleanCache() { cached.Clear(); return true; }
	}
}
