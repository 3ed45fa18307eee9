/*
 * Runs the start, bundle upload and clean-up scenes against file-backed doubles. The published
 * bundle lives in a bucket folder under AmazonS3Client.bucketsFolder, and the downloaded copy
 * lives under Application.persistentDataPath. runUntilScene steps fixed time until a scene becomes
 * active or the time limit passes, then asserts that scene is active. Tests arrange bundle files,
 * PPC values, sign-in acceptance or network reachability before loading a scene. The network test
 * restores reachability in a finally block so that later tests see a reachable network.
 */
using System.Linq;
using System.IO;
using Amazon.S3;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>The start screen and its content bundle, the bundle upload tool, the permission request and the clean-up scene.</summary>
public class StartTests
{
	public StartTests() { Host.start(); }

	/// <summary>
	/// Reads the start screen's status line.
	/// </summary>
	static string status() { return GameObject.Find("Canvas/Text").GetComponent<Text>().text; }
	static string cachedBundle { get { return Application.persistentDataPath + "/assetbundles/sceneassetbundleAndroid.unity3d"; } }
	/// <summary>
	/// Path of the bundle that the start scene downloads, inside the simulated bucket folder.
	/// </summary>
	static string publishedBundle { get { return Path.Combine(AmazonS3Client.bucketsFolder, StartScenes.Bucket, StartScenes.BundleKey); } }

	static void runUntilScene(string scene, float seconds)
	{
		// Stops early once the scene is reached. With a 0.02 s fixed step, for example, 3 s allows
		// up to 150 steps.
		for (float t = 0; t < seconds && Engine.activeScene != scene; t += Time.fixedDeltaTime)
			Engine.step();
		Assert.Equal(scene, Engine.activeScene);
	}

	[Fact]
	public void firstStartDownloadsTheBundleAndGoesHome()
	{
		Engine.loadScene("SceneStart");
		Engine.step();
		// The status goes from Checking updates to Downloading 0% within 0.6 s.
		Assert.Equal("Checking updates", status());
		Engine.runSeconds(0.6f);
		Assert.Equal("Downloading 0%", status());
		runUntilScene("SceneLoading", 3f);
		// The cached copy must match the published one byte for byte, and Version and LOADED = 3
		// are stored.
		Assert.Equal(File.ReadAllBytes(publishedBundle), File.ReadAllBytes(cachedBundle));
		Assert.Equal(Application.version, PPC.GetString("Version"));
		Assert.Equal(3, PPC.GetInt("LOADED"));
		runUntilScene("SceneHomeNew", 1f);
		Engine.step();
		Assert.Equal(new[] { "Home(Clone)" }, Play.screens());
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void laterStartsLoadTheCachedBundleAndSignIn()
	{
		// Caches the bundle and deletes the published one, with Version equal to
		// Application.version, so the start must succeed from the cache alone.
		Directory.CreateDirectory(Path.GetDirectoryName(cachedBundle));
		File.Copy(publishedBundle, cachedBundle);
		File.Delete(publishedBundle);
		PPC.SetString("Version", Application.version);
		// Graphic 4 is applied at start: quality level 0, 30 fps and texture limit 3, the same as
		// Low in the settings tests.
		PPC.SetInt("Graphic", 4);
		GooglePlayGames.PlayGamesPlatform.Instance.acceptSignIn = true;
		Engine.loadScene("SceneStart");
		// Steps until the status starts with "Loading ", for up to 2 s.
		for (float t = 0; t < 2f && !status().StartsWith("Loading "); t += Time.fixedDeltaTime)
			Engine.step();
		Assert.EndsWith("%", status());
		// The Graphic 4 values are already in effect while the bundle is still loading.
		Assert.Equal((0, 30, 3), (QualitySettings.GetQualityLevel(), Application.targetFrameRate, QualitySettings.masterTextureLimit));
		runUntilScene("SceneHomeNew", 1f);
		Assert.True(GPGManagerScript.Instance.getIsConnected());
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void aMissingBundleRestartsTheStartAndNoNetworkShowsTheAlert()
	{
		// With no published bundle, the start scene reloads itself: the first AssetBundleManager
		// is destroyed and no cache file is written.
		File.Delete(publishedBundle);
		Engine.loadScene("SceneStart");
		GameObject firstManager = GameObject.Find("AssetBundleManager");
		Engine.runSeconds(0.7f);
		Assert.Equal("SceneStart", Engine.activeScene);
		Assert.True(firstManager == null);
		Assert.False(File.Exists(cachedBundle));
		// Without a network, the start scene shows DownloadFailedAlert and stays where it is.
		Application.internetReachability = NetworkReachability.NotReachable;
		try {
			Engine.loadScene("SceneStart");
			Engine.runSeconds(0.7f);
			Assert.NotNull(GameObject.Find("Canvas/DownloadFailedAlert(Clone)"));
			Assert.Equal("SceneStart", Engine.activeScene);
		} finally {
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		}
	}

	[Fact]
	public void bundlesArePublishedToTheBucketAndRemovedThroughTheToolsButtons()
	{
		// The bucket folder, where each upload writes one file per platform.
		string bucket = Path.Combine(AmazonS3Client.bucketsFolder, "jalnera-racing");
		Engine.loadScene("SceneAwsTool");
		Engine.step();
		click("Canvas/UploadAndroid");
		click("Canvas/UploadIOS");
		Assert.Equal(new[] { "sceneassetbundleAndroid", "sceneassetbundleIOS" }, Directory.GetFiles(bucket).Select(Path.GetFileName).OrderBy(f => f));
		// The Android object is removed after one step.
		click("Canvas/DeleteObjectAndroid");
		Engine.step();
		Assert.Equal(new[] { "sceneassetbundleIOS" }, Directory.GetFiles(bucket).Select(Path.GetFileName));
		// Replacing the bucket folder with a file of the same name makes the editor upload fail.
		Directory.Delete(bucket, true);
		File.WriteAllText(bucket, "");
		// The failure is printed to Console, so output is captured here and restored in finally.
		// The expected text matches the printed message exactly.
		var log = new StringWriter();
		System.IO.TextWriter output = System.Console.Out;
		System.Console.SetOut(log);
		try {
			click("Canvas/UploadEditor");
			Engine.step();
		} finally {
			System.Console.SetOut(output);
		}
		Assert.Contains("receieved error The file", log.ToString());
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void storagePermissionIsAskedAgainWhenDeniedUntilAllowed()
	{
		Engine.loadScene("SceneStart");
		Engine.run(3);
		// Denying returns true and leads to a second request. Granting adds
		// WRITE_EXTERNAL_STORAGE. A further answer returns false and asks for nothing more.
		Assert.True(UniAndroidPermission.answer(false));
		Assert.Equal(2, UniAndroidPermission.requests.Count);
		Assert.Empty(UniAndroidPermission.granted);
		Assert.True(UniAndroidPermission.answer(true));
		Assert.Contains(AndroidPermission.WRITE_EXTERNAL_STORAGE, UniAndroidPermission.granted);
		Assert.False(UniAndroidPermission.answer(true));
		Assert.Equal(2, UniAndroidPermission.requests.Count);
		// On a fresh start, a denial answered with (false, true) leads to a third request within
		// five frames.
		Engine.loadScene("SceneStart");
		Engine.run(3);
		Assert.True(UniAndroidPermission.answer(false, true));
		Engine.run(5);
		Assert.Equal(3, UniAndroidPermission.requests.Count);
	}

	[Fact]
	public void cleanUpSceneGoesHomeOnlyOnceLoaded()
	{
		// With LOADED at 2, one step moves on to SceneHomeNew, showing the loading panel and
		// hiding the start panel. With LOADED at 3 it moves on to SceneStart.
		PPC.SetInt("LOADED", 2);
		Engine.loadScene("SceneClear");
		GameObject startPanel = GameObject.Find("Canvas/StartPanel"), loadingPanel = GameObject.Find("Canvas/LoadingPanel");
		Engine.step();
		Assert.Equal("SceneHomeNew", Engine.activeScene);
		Assert.Equal((false, true), (startPanel.activeSelf, loadingPanel.activeSelf));
		PPC.SetInt("LOADED", 3);
		Engine.loadScene("SceneClear");
		Engine.step();
		Assert.Equal("SceneStart", Engine.activeScene);
	}
}
