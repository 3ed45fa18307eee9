// Stand-in for Unity's WWW (reads file:// addresses and http(s) for real) and AssetBundle (a bundle
// file here lists its scene paths, one a line), with the audio clips WWW decodes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public enum AudioDataLoadState { Unloaded, Loading, Loaded, Failed }
	public enum AudioType { UNKNOWN, MPEG, OGGVORBIS, WAV }

	/// <summary>Form fields for a POST, and the headers that go with them.</summary>
	public class WWWForm
	{
		readonly List<string> fields = new List<string>();
		public void AddField(string fieldName, string value) { fields.Add(Uri.EscapeDataString(fieldName) + "=" + Uri.EscapeDataString(value)); }
		public Dictionary<string, string> headers { get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; } }
		public byte[] data { get { return System.Text.Encoding.UTF8.GetBytes(string.Join("&", fields)); } }
	}

	/// <summary>A download: done when the response has arrived. An HTTP error status keeps its body as text and names itself in error.</summary>
	public class WWW : CustomYieldInstruction, IDisposable
	{
		static readonly HttpClient http = new HttpClient();
		static readonly List<Task> inFlight = new List<Task>();
		readonly Task<(byte[] body, string error)> download;

		/// <summary>While a download is in flight, a frame lasts up to its real length, as on a device, so a download takes the frames it would take there.</summary>
		internal static void pace()
		{
			inFlight.RemoveAll(t => t.IsCompleted);
			if (inFlight.Count > 0)
				Task.WaitAny(inFlight.ToArray(), TimeSpan.FromSeconds(Time.fixedDeltaTime));
		}

		public WWW(string url) : this(url, null, null) { }

		/// <summary>A GET, or a POST of postData when there is one, with the given headers.</summary>
		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			this.url = url;
			if (url.StartsWith("file://")) {
				string path = url.Substring(7);
				download = Task.FromResult(File.Exists(path) ? (File.ReadAllBytes(path), (string)null) : (null, "Couldn't open file " + path));
				return;
			}
			var request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
			if (postData != null)
				request.Content = new ByteArrayContent(postData);
			foreach (var header in headers ?? new Dictionary<string, string>()) {
				if (header.Key == "Content-Type") {
					if (request.Content != null)
						request.Content.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse(header.Value);
				} else {
					request.Headers.TryAddWithoutValidation(header.Key, header.Value);
				}
			}
			download = http.SendAsync(request).ContinueWith(t => {
				if (t.IsFaulted)
					return ((byte[])null, t.Exception.GetBaseException().Message);
				byte[] body = t.Result.Content.ReadAsByteArrayAsync().Result;
				return (body, t.Result.IsSuccessStatusCode ? null : (int)t.Result.StatusCode + " " + t.Result.ReasonPhrase);
			});
			inFlight.Add(download);
		}

		public string url { get; private set; }
		public bool isDone { get { return download.IsCompleted; } }
		public override bool keepWaiting { get { return !isDone; } }
		public byte[] bytes { get { return isDone ? download.Result.body : null; } }
		public string text { get { return bytes == null ? "" : System.Text.Encoding.UTF8.GetString(bytes); } }
		public string error { get { return isDone ? download.Result.error : null; } }

		/// <summary>The clip these bytes hold; it is Loaded once they have arrived.</summary>
		public AudioClip GetAudioClip(bool threeD) { return new AudioClip { name = Path.GetFileName(new Uri(url).LocalPath), source = this }; }
		public AudioClip GetAudioClip() { return GetAudioClip(false); }
		public AudioClip GetAudioClip(bool threeD, bool stream, AudioType audioType) { return GetAudioClip(threeD); }
		/// <summary>Frees the download; here it holds no native memory, so its bytes stay readable.</summary>
		public void Dispose() { }
	}

	public class AssetBundleCreateRequest : AsyncOperation
	{
		internal int startFrame;
		internal string path;
		const int frames = 3;
		public override bool isDone { get { return Time.frameCount - startFrame >= frames; } }
		public override float progress { get { return Math.Min(1f, (Time.frameCount - startFrame) / (float)frames); } }
		public AssetBundle assetBundle { get { return isDone && File.Exists(path) ? new AssetBundle { scenePaths = File.ReadAllLines(path).Where(l => l != "").ToArray() } : null; } }
	}

	/// <summary>A downloaded content bundle: the scenes it holds.</summary>
	public class AssetBundle : Object
	{
		internal string[] scenePaths = new string[0];
		/// <summary>Reads the bundle file over a few frames.</summary>
		public static AssetBundleCreateRequest LoadFromFileAsync(string path) { return new AssetBundleCreateRequest { path = path, startFrame = Time.frameCount }; }
		public string[] GetAllScenePaths() { return scenePaths; }
		public void Unload(bool unloadAllLoadedObjects) { }
	}
}
