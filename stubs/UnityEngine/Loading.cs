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

	/// <summary>A download: done when the bytes have arrived.</summary>
	public class WWW : CustomYieldInstruction
	{
		static readonly HttpClient http = new HttpClient();
		readonly Task<byte[]> download;

		public WWW(string url)
		{
			this.url = url;
			if (url.StartsWith("file://"))
				download = Task.FromResult(File.Exists(url.Substring(7)) ? File.ReadAllBytes(url.Substring(7)) : null);
			else
				download = http.GetByteArrayAsync(url);
		}

		public string url { get; private set; }
		public bool isDone { get { return download.IsCompleted; } }
		public override bool keepWaiting { get { return !isDone; } }
		public byte[] bytes { get { return isDone && !download.IsFaulted ? download.Result : null; } }
		public string text { get { return bytes == null ? "" : System.Text.Encoding.UTF8.GetString(bytes); } }
		public string error
		{
			get
			{
				if (!isDone)
					return null;
				if (download.IsFaulted)
					return download.Exception.GetBaseException().Message;
				return bytes == null ? "Couldn't open file " + url : null;
			}
		}

		/// <summary>The clip these bytes hold; it is Loaded once they have arrived.</summary>
		public AudioClip GetAudioClip(bool threeD) { return new AudioClip { name = Path.GetFileName(url), source = this }; }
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
