// The host's start scene (content bundle check, permission request, ambient music), the clean-up
// scene, the makers' bundle upload tool scene, and the files they read on this machine: the
// published bundle in the bucket folder, the speed-test file and the placeholder music tracks.
using System.IO;
using Amazon.S3;
using UnityEngine;
using UnityEngine.UI;
using static Host;

/// <summary>Builders of SceneStart, SceneClear and SceneAwsTool, and the local files behind them.</summary>
public static class StartScenes
{
	/// <summary>The bucket and key the start screen downloads the Android bundle from.</summary>
	public const string Bucket = "minevio", BundleKey = "sceneassetbundleAndroid";
	/// <summary>The scene paths a built content bundle lists.</summary>
	static readonly string[] bundleScenes = { "Assets/Scenes/SceneHomeNew.unity", "Assets/Scenes/SceneNYBuilding.unity" };

	public static void register()
	{
		Engine.scenes["SceneStart"] = buildStart;
		Engine.scenes["SceneClear"] = buildClear;
		Engine.scenes["SceneAwsTool"] = buildAwsTool;
		Resources.register("View/DownloadFailedAlert", () => {
			GameObject alert = node("DownloadFailedAlert");
			text(alert.transform, "Text", "Download failed. Check your connection and try again.");
			return alert;
		});
	}

	/// <summary>Lays out the folders of this machine that the game reads: buckets, streaming assets, the speed-test file.</summary>
	public static void files(string root)
	{
		Application.persistentDataPath = Path.Combine(root, "data");
		Application.streamingAssetsPath = Path.Combine(root, "streaming");
		AmazonS3Client.bucketsFolder = Path.Combine(root, "buckets");
		string bundle = Path.Combine(AmazonS3Client.bucketsFolder, Bucket, BundleKey);
		Directory.CreateDirectory(Path.GetDirectoryName(bundle));
		if (!File.Exists(bundle))
			File.WriteAllLines(bundle, bundleScenes);
		foreach (string folder in new[] { "Musics", "Musics/Home" }) {
			Directory.CreateDirectory(Path.Combine(Application.streamingAssetsPath, folder));
			for (int i = 1; i <= 5; i++) {
				string track = Path.Combine(Application.streamingAssetsPath, folder, i + ".mp3");
				if (!File.Exists(track))
					File.WriteAllBytes(track, new byte[16000 * (2 + i)]);
			}
		}
		if (!File.Exists(speedTestFile))
			File.WriteAllBytes(speedTestFile, new byte[51200]);
	}

	static string speedTestFile { get { return Path.Combine(AmazonS3Client.bucketsFolder, "speedtest.bin"); } }

	static void buildStart()
	{
		Transform canvas = node("Canvas").transform;
		Text status = text(canvas, "Text");
		GameObject manager = node("AssetBundleManager");
		AssetBubdleManagerScript bundles = manager.AddComponent<AssetBubdleManagerScript>();
		bundles.text = status;
		bundles.canvas = canvas;
		bundles.slider = node("Slider", canvas).AddComponent<Slider>();
		bundles.S3BucketName = Bucket;
		bundles.speedTestUrl = "file://" + speedTestFile;
		manager.AddComponent<StartScreenScript>();
		node("AndroidPermission").AddComponent<AndroidPermissionScript>();
		if (GPGManagerScript.Instance == null)
			node("GPGManager").AddComponent<GPGManagerScript>();
		GameObject ambient = node("AmbientMusic");
		ambient.AddComponent<AudioSource>().clip = new AudioClip { name = "ambient", length = 90f };
		ambient.AddComponent<AudioListener>();
		ambient.AddComponent<AmbientMusic>();
	}

	static void buildClear()
	{
		Transform canvas = node("Canvas").transform;
		ClearScript clear = node("Clear").AddComponent<ClearScript>();
		clear.startObj = node("StartPanel", canvas);
		clear.loadingObj = node("LoadingPanel", canvas);
	}

	/// <summary>The upload tool's scene: a button for each upload and delete of AwsScript, and the built bundles it reads, beside the game's build.</summary>
	static void buildAwsTool()
	{
		AwsScript aws = node("AwsTool").AddComponent<AwsScript>();
		Transform canvas = node("Canvas").transform;
		foreach (var call in new (string, UnityEngine.Events.UnityAction)[] {
			("UploadAndroid", aws.UploadAndroid), ("UploadIOS", aws.UploadIOS), ("UploadEditor", aws.UploadEditor),
			("DeleteObjectAndroid", aws.DeleteObjectAndroid), ("DeleteObjectIOS", aws.DeleteObjectIOS), ("DeleteObjectEditor", aws.DeleteObjectEditor) })
			wire(node(call.Item1, canvas), call.Item2);
		string built = Path.Combine(Path.GetDirectoryName(typeof(AwsScript).Assembly.Location), "../../AssetBundles");
		foreach (string platform in new[] { "Android", "IOS", "Editor" }) {
			string file = Path.Combine(built, platform, "sceneassetbundle");
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			File.WriteAllLines(file, bundleScenes);
		}
	}

	/// <summary>The music source screen, switched on by ControllScenes as its components[3].</summary>
	public static void selectMusic(Transform screen)
	{
		MusicSelectControll controller = node("ControllSelectMusic", screen).AddComponent<MusicSelectControll>();
		Transform component = node("Component", node("CanvasSelectMusic", screen).transform).transform;
		Transform music = node("MusicComponent", component).transform;
		foreach (string source in new[] { "LocalMusic", "Radio", "JalneraFavorites" }) {
			node(source, music).AddComponent<Button>();
			node(source + "Pressed", music).AddComponent<Button>();
		}
		wire(node("Back", component), controller.back);
	}
}
