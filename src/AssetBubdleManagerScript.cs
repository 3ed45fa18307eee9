/*
 * Drives the start screen's update check. Half a second after start it either loads the scene
 * asset bundle saved under the persistent data path or fetches it from S3 and saves it. The saved
 * bundle is loaded only when the version stored in PPC matches Application.version; with no
 * network reachability a failure alert is shown. Update counts frame time, triggers
 * StartAssetBundle once and animates the loading text. Every five seconds it also starts
 * CheckInternetSpeed, whose speed field feeds the estimated download percentage. Credentials and
 * the S3 client are created on first use and reused.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using Amazon;
using Amazon.CognitoIdentity;
using Amazon.Runtime;
using Amazon.S3;
using Amazon.S3.Model;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class AssetBubdleManagerScript : MonoBehaviour
{
    //Variables
    private readonly AssetBundle assetBundle = new AssetBundle();
    /// <summary>
    /// Set by NextView to stop the five-second speed checks in Update.
    /// </summary>
    private bool disableUpdate;
    /// <summary>
    /// Seconds since this component started. Its integer part is compared with lastLoadingSecond
    /// and the download loop's counters so the text animations step once per whole second.
    /// </summary>
    private float time;
    /// <summary>
    /// Becomes true on the first frame where time reaches 0.5, so CheckAssetBundle is called only
    /// once.
    /// </summary>
    private bool start;
    public Slider slider;
    /// <summary>
    /// Must be true for Update's "Loading Game" dot animation to run; Start clears it.
    /// </summary>
    private bool loading;
    public string S3BucketName = "minevio";
    /// <summary>
    /// Used both as the S3 object key and as the local file name with ".unity3d" appended; Start
    /// overwrites the inspector value by platform.
    /// </summary>
    public string FileName = "sceneassetbundleAndroid";
    public string IdentityPoolId = "YOUR_IDENTITY_POOL_ID";
    /// <summary>
    /// Appended directly to Application.persistentDataPath. Its leading and trailing slashes join
    /// the data path and the file name without extra separators.
    /// </summary>
    public string extendPath = "/assetbundles/";
    /// <summary>
    /// Last whole second at which Update advanced the loading dots.
    /// </summary>
    private int lastLoadingSecond;
    public string CognitoIdentityRegion = RegionEndpoint.USEast1.SystemName;
    public string S3Region = RegionEndpoint.USEast1.SystemName;
    /// <summary>
    /// Cycles 0, 1, 2, 3, 0 and chooses how many dots the loading or preparing text shows; Update
    /// and the download loop share it.
    /// </summary>
    private int preparingGame;
    /// <summary>
    /// Accumulates frame time up to 5 seconds between speed checks; the download loop can push it
    /// past 5 to force an early check.
    /// </summary>
    private float timeCheck;
    /// <summary>
    /// Result of CheckInternetSpeed in kilobytes per second, rounded to two decimals; the download
    /// loop adds three times this value to its estimate each second.
    /// </summary>
    private double speed;
    public Transform canvas;
    /// <summary>
    /// Holds the alert instantiated when the device has no network reachability.
    /// </summary>
    private GameObject downloadFailed;
    private float progress = 0;
    public Text text;
    /// <summary>
    /// The address CheckInternetSpeed downloads to measure the connection.
    /// </summary>
    public string speedTestUrl = "http://google.com";

    /// <summary>
    /// Resolved from the inspector strings on each read. Once Credentials and Client have been
    /// built, later changes to the strings no longer affect them.
    /// </summary>
    private RegionEndpoint _CognitoIdentityRegion => RegionEndpoint.GetBySystemName(CognitoIdentityRegion);
    private RegionEndpoint _S3Region => RegionEndpoint.GetBySystemName(S3Region);

    private AWSCredentials _credentials;

    /// <summary>
    /// Built on first read from the Cognito identity pool id and region, then cached in
    /// _credentials.
    /// </summary>
    private AWSCredentials Credentials
    {
        get
        {
            if (_credentials == null)
            {
                _credentials = new CognitoAWSCredentials(IdentityPoolId, _CognitoIdentityRegion);
            }

            return _credentials;
        }
    }

    private IAmazonS3 _s3Client;

    /// <summary>
    /// Created on first use with Credentials, so the first read of Client also creates the
    /// credentials if needed.
    /// </summary>
    private IAmazonS3 Client
    {
        get
        {
            if (_s3Client == null)
            {
                _s3Client = new AmazonS3Client(Credentials, _S3Region);
            }

            return _s3Client;
        }
    }


    private static string pathLOCAL;

    /// <summary>
    /// Starts StartAssetBundle as a coroutine on this component; Update calls it once, after half a
    /// second.
    /// </summary>
    public void CheckAssetBundle()
    {
        StartCoroutine(StartAssetBundle());
    }

    private void Start()
    {
        // Attaches the AWS SDK's Unity initializer to this object before any S3 call is made.
        UnityInitializer.AttachToGameObject(gameObject: this.gameObject);
        time = 0.0f;
        start = false;
        loading = false;
        disableUpdate = false;

        // Picks the bundle name for the running platform; every platform except iOS, the editor
        // included, uses the Android name.
        if (Application.platform == RuntimePlatform.Android)
            FileName = "sceneassetbundleAndroid";
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
            FileName = "sceneassetbundleIOS";
        else
            FileName = "sceneassetbundleAndroid";
    }

    private void Update()
    {
        time += Time.deltaTime;

        // On any scene other than SceneStart, removes this object's StartScreenScript component;
        // the check repeats every frame while that holds.
        if (SceneManager.GetActiveScene().name != "SceneStart")
        {
            Destroy(gameObject.GetComponent<StartScreenScript>());
        }

        if (!start)
        {
            // For the first half second only "Checking updates" shows; on the first frame with
            // time at or above 0.5 the check starts.
            if (time < 0.5f)
            {
                text.text = "Checking updates";
            }
            else
            {
                start = true;
                CheckAssetBundle();
            }
        }

        if (loading)
        {
            // Advances the dots once per whole second: time moving from 2.98 to 3.01 changes
            // (int)time from 2 to 3, so preparingGame steps once.
            if ((int) time != lastLoadingSecond)
            {
                lastLoadingSecond = (int) time;
                if (preparingGame == 0)
                {
                    StartCoroutine(setText("Loading Game... "));
                    preparingGame = 1;
                }
                else if (preparingGame == 1)
                {
                    StartCoroutine(setText("Loading Game..  "));
                    preparingGame = 2;
                }
                else if (preparingGame == 2)
                {
                    StartCoroutine(setText("Loading Game.   "));
                    preparingGame = 3;
                }
                else if (preparingGame == 3)
                {
                    StartCoroutine(setText("Loading Game    "));
                    preparingGame = 0;
                }
            }
        }

        // Until NextView sets disableUpdate, starts a speed measurement whenever timeCheck passes
        // 5 seconds; the counter resets to 0 rather than subtracting 5.
        if (!disableUpdate)
        {
            if (timeCheck < 5)
            {
                timeCheck += Time.deltaTime;
            }
            else
            {
                timeCheck = 0;
                StartCoroutine(CheckInternetSpeed());
            }
        }
    }

    /// <summary>
    /// Coroutine with three branches. It loads the stored bundle when the file exists and the
    /// versions match, downloads when any network is reachable, and otherwise shows the failure
    /// alert.
    /// </summary>
    private IEnumerator StartAssetBundle()
    {
        // Version local é a mesma versão baixada na nuvem.
        if (File.Exists(Application.persistentDataPath + extendPath + FileName + ".unity3d") && isSameVersion())
        {
            // Applies graphics settings from the integer stored under "Graphic". 1 is the highest
            // (60 fps, quality 3, full-size textures), down to 4 (30 fps, quality 0,
            // masterTextureLimit 3); any other value leaves the settings unchanged.
            switch (PPC.GetInt("Graphic"))
            {
                case 1:
                    Application.targetFrameRate = 60;
                    QualitySettings.SetQualityLevel(3);
                    QualitySettings.masterTextureLimit = 0;
                    QualitySettings.vSyncCount = 0;
                    break;

                case 2:
                    Application.targetFrameRate = 50;
                    QualitySettings.SetQualityLevel(2);
                    QualitySettings.masterTextureLimit = 1;
                    QualitySettings.vSyncCount = 0;
                    break;

                case 3:
                    Application.targetFrameRate = 40;
                    QualitySettings.SetQualityLevel(1);
                    QualitySettings.masterTextureLimit = 2;
                    QualitySettings.vSyncCount = 0;
                    break;

                case 4:
                    Application.targetFrameRate = 30;
                    QualitySettings.SetQualityLevel(0);
                    QualitySettings.masterTextureLimit = 3;
                    QualitySettings.vSyncCount = 0;
                    break;
            }

            // Waits one second before starting to read the bundle from disk.
            yield return new WaitForSeconds(1f);

            //--------------------------------
            AssetBundleCreateRequest bundleRequest = AssetBundle.LoadFromFileAsync(Application.persistentDataPath + extendPath + FileName + ".unity3d");
            // Polls once per frame and shows progress as a whole percent: a progress of 0.437
            // shows "Loading 43%".
            while (!bundleRequest.isDone)
            {
                text.text = "Loading " + (int)(bundleRequest.progress * 100) + "%";
                yield return null;
            }

            yield return bundleRequest;
            // assetBundle is null when loading failed. Either outcome is only logged, and NextView
            // runs in both cases.
            AssetBundle bundle = bundleRequest.assetBundle;
            if (bundle != null)
                bundle.name = DateTime.Now.ToString();

            if (bundle == null)
            {
                Debug.LogError("Bundle empty");
                Debug.Log("Response null");
            }
            else
            {
                // Scene paths are only counted for the log; no scene is loaded here.
                string[] scenes = bundle.GetAllScenePaths();
                if (scenes.Length > 0) { Debug.Log("Asset Bundle Success"); }
            }

            //-----------------------------
            NextView();
        }

        //Se não, fazer o download normalmente. O Download está aqui.
        else if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            text.text = "Start Update Download   ";
            GetObjectResponse response = null;
            Debug.Log(FileName);
            // GetObjectAsync returns at once. On success its callback fills response, the only
            // signal the loop below watches; on failure it shows "null", logs the exception and
            // reloads SceneStart.
            this.Client.GetObjectAsync(S3BucketName, FileName,responseObj =>
            {
                if (responseObj.Response == null)
                {
                    StartCoroutine(setText("null "));
                    Debug.Log("Response null " + responseObj.Exception);

                    SceneManager.LoadSceneAsync("SceneStart");
                }
                else
                {
                    response = responseObj.Response;
                }
            });

            // Progress is estimated, not measured from the response: each whole second adds three
            // times the last measured speed.
            double downloadProgress = 0;
            int lastProgressSecond = 0;
            int lastPreparingSecond = 0;
            while (response == null)
            {
                if ((int) time != lastProgressSecond)
                {
                    lastProgressSecond = (int) time;
                    downloadProgress += speed * 3;
                }

                // With speed 100, each second adds 300, so after 95 seconds downloadProgress is
                // 28500 and the text reads "Downloading 50%". Past 57000 the percent is clamped
                // and the "Preparing Game" dots run instead.
                float percent = (float) (downloadProgress * 100 / 57000);
                if (percent > 100)
                {
                    percent = 100;
                    // Pushing timeCheck past 5 makes the next Update start a new speed measurement
                    // and reset the counter.
                    timeCheck += 200;
                    if ((int) time != lastPreparingSecond)
                    {
                        lastPreparingSecond = (int) time;
                        if (preparingGame == 0)
                        {
                            StartCoroutine(setText("Preparing Game... "));
                            preparingGame = 1;
                        }
                        else if (preparingGame == 1)
                        {
                            StartCoroutine(setText("Preparing Game..  "));
                            preparingGame = 2;
                        }
                        else if (preparingGame == 2)
                        {
                            StartCoroutine(setText("Preparing Game.   "));
                            preparingGame = 3;
                        }
                        else if (preparingGame == 3)
                        {
                            StartCoroutine(setText("Preparing Game    "));
                            preparingGame = 0;
                        }
                    }
                }
                else
                    StartCoroutine(setText("Downloading " + percent.ToString("0") + "%"));

                yield return null;
            }

            // Two half-second pauses around "Loading..." let the text show before the stream is
            // read.
            yield return new WaitForSeconds(0.5f);
            StartCoroutine(setText("Loading... "));
            yield return new WaitForSeconds(0.5f);

            byte[] data = null;
            // When the response has no stream, nothing is saved and the coroutine ends with the
            // loading text on screen.
            if (response.ResponseStream != null)
            {
                using (StreamReader reader = new StreamReader(response.ResponseStream))
                {
                    using (MemoryStream memstream = new MemoryStream())
                    {
                        // Copies the response in 512-byte chunks until Read returns 0. It reads
                        // through the reader's BaseStream, so the bytes are never decoded as text.
                        byte[] buffer = new byte[512];
                        int bytesRead = 0;
                        while ((bytesRead = reader.BaseStream.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            memstream.Write(buffer, 0, bytesRead);
                        }

                        data = memstream.ToArray();

                        if (!Directory.Exists(Application.persistentDataPath + extendPath))
                        {
                            Directory.CreateDirectory(Application.persistentDataPath + extendPath);
                        }

                        // Overwrites any older bundle at the same path the first branch loads
                        // from.
                        File.WriteAllBytes(Application.persistentDataPath + extendPath + FileName + ".unity3d", data);
                        buffer = null;
                        response.ResponseStream = null;
                        data = null;
                        // Spins until IsFileLocked reports that the written file can be opened
                        // exclusively, before the version is recorded.
                        do
                        {
                        } while (IsFileLocked(Application.persistentDataPath + extendPath + FileName + ".unity3d"));

                        // Storing Application.version makes isSameVersion true on the next run, so
                        // the saved file is loaded instead of downloaded again.
                        PPC.SetString("Version", Application.version);
                        PPC.SetString("Scene Selection", string.Empty);
                        PPC.SetInt("LOADED", 3);
                        // The download branch ends by loading SceneLoading and destroying this
                        // object; it does not call NextView.
                        SceneManager.LoadSceneAsync("SceneLoading");
                        Destroy(gameObject);
                    }
                }
            }
        }
        else
        {
            // Without network reachability, only the alert under canvas is shown; nothing retries
            // here.
            downloadFailed = Instantiate(Resources.Load("View/DownloadFailedAlert") as GameObject, canvas);
        }
    }

    /// <summary>
    /// Compares the string stored under "Version" with Application.version using string.Equals,
    /// which is ordinal and case-sensitive, so "1.0" and "1.0.0" differ.
    /// </summary>
    private bool isSameVersion()
    {
        string local = PPC.GetString("Version");
        string cloud = Application.version;

        return string.Equals(a: local, b: cloud);
    }

    /// <summary>
    /// Times a full synchronous download of speedTestUrl and stores the rate in speed. The first
    /// yield only gives up one frame. The byte count is integer-divided by 1024: 51200 bytes in 0.5
    /// s gives 50 / 0.5 = 100.
    /// </summary>
    public IEnumerator CheckInternetSpeed()
    {
        var wc = new System.Net.WebClient();
        yield return wc; // Wait until the wc is live
        var dt1 = DateTime.Now;
        var data = wc.DownloadData(speedTestUrl);
        var dt2 = DateTime.Now;
        wc.Dispose();
        speed = Math.Round((data.Length / 1024) / ((dt2 - dt1).TotalSeconds), 2);
    }

    /// <summary>
    /// Hands control to StartScreenScript.LoginManager on the same object and stops further speed
    /// checks.
    /// </summary>
    private void NextView()
    {
        gameObject.GetComponent<StartScreenScript>().LoginManager();
        disableUpdate = true;
    }

    /// <summary>
    /// StartCoroutine runs this up to its yield at once, so the label changes immediately, the same
    /// as assigning text.text directly.
    /// </summary>
    private IEnumerator setText(string t)
    {
        text.text = t;
        yield return null;
    }

    /// <summary>
    /// Win32 codes for a file held by another process (32) or a locked region (33), compared with
    /// the low 16 bits of the exception's HRESULT.
    /// </summary>
    private const int ERROR_SHARING_VIOLATION = 32;
    private const int ERROR_LOCK_VIOLATION = 33;
    /// <summary>
    /// Tries to open the file for exclusive read/write access. It returns true only for an
    /// IOException whose HRESULT low word is 32 or 33, e.g. 0x80070020 masked to 0x20. A missing
    /// file, a successful open or any other exception counts as not locked, and the finally closes
    /// the stream if one was opened.
    /// </summary>
    private bool IsFileLocked(string file)
    {
        if (File.Exists(file))
        {
            FileStream stream = null;
            try
            {
                stream = File.Open(file, FileMode.Open, FileAccess.ReadWrite, FileShare.None);
            }
            catch (Exception ex)
            {
                var errorCode = Marshal.GetHRForException(ex) & ((1 << 16) - 1);
                if ((ex is IOException) && (errorCode == ERROR_SHARING_VIOLATION || errorCode == ERROR_LOCK_VIOLATION))
                {
                    return true;
                }
            }
            finally
            {
                stream?.Close();
            }
        }

        //file is not locked
        return false;
    }
}
