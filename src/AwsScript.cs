/*
 * Uploads and deletes per-platform scene asset bundles in an S3 bucket. Each Upload method opens
 * AssetBundles/<platform>/sceneassetbundle relative to the executing assembly and posts it under
 * that platform's key with a private ACL. Progress is logged through one static callback, which
 * reads the static plattaform field each Upload method sets just before posting. Each Delete
 * method sends a one-key batch delete and logs what S3 reports as removed. The client and
 * credentials are built on first use and reused by every call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Amazon;
using Amazon.Runtime;
using Amazon.S3;
using Amazon.S3.Model;
using UnityEngine;

public class AwsScript : MonoBehaviour
{
    /// <summary>
    /// Object keys in the bucket, one per platform; TestPath also appends the Android and iOS ones
    /// when printing paths.
    /// </summary>
    private string fileNameAndroid = "sceneassetbundleAndroid";
    private string fileNameIOS = "sceneassetbundleIOS";
    /// <summary>
    /// Static so the static progress callback can name the platform. A second upload started before
    /// the first finishes changes the name logged for both.
    /// </summary>
    static private string plattaform = string.Empty;
    private string S3BucketName = "jalnera-racing";
    private string CognitoIdentityRegion = RegionEndpoint.USEast1.SystemName;
    private string S3Region = RegionEndpoint.USEast1.SystemName;
    private string fileNameEditor = "sceneassetbundleEditor";

    /// <summary>
    /// Resolved from the region strings on each read; the client built from it is cached, so only
    /// the first use counts.
    /// </summary>
    private RegionEndpoint _CognitoIdentityRegion => RegionEndpoint.GetBySystemName(CognitoIdentityRegion);
    private RegionEndpoint _S3Region => RegionEndpoint.GetBySystemName(S3Region);

    private AWSCredentials _credentials;

    /// <summary>
    /// Created on first read from the key pair passed to BasicAWSCredentials, then cached in
    /// _credentials.
    /// </summary>
    private AWSCredentials Credentials
    {
        get
        {
            if (_credentials == null)
            {
                _credentials = new BasicAWSCredentials("YOUR_ACCESS_KEY_ID","YOUR_SECRET_ACCESS_KEY");
            }

            return _credentials;
        }
    }

    private IAmazonS3 _s3Client;

    /// <summary>
    /// Created on first use with Credentials and the S3 region; every upload and delete shares this
    /// one instance.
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

    /// <summary>
    /// Attaches the AWS SDK's Unity initializer to this object before any upload or delete is made.
    /// </summary>
    private void Start()
    {
        UnityInitializer.AttachToGameObject(gameObject: this.gameObject);
    }

    public void UploadAndroid() //Método para subir o assetbundle
    {
        plattaform = "Android";
        Debug.Log(message: "S3 - Retrieving the file");

        // FileStream throws if the built Android bundle is missing, before any request is created.
        var input = new FileStream(path: GetAbsolutePath() + "Android/sceneassetbundle", mode: FileMode.Open, access: FileAccess.Read, share: FileShare.Read);

        Debug.Log(message: "S3 - Creating request object");

        // The file is sent as the POST body through InputStream; the Private canned ACL leaves the
        // object readable only by the bucket owner.
        PostObjectRequest request = new PostObjectRequest()
        {
            Bucket = S3BucketName,
            Key = fileNameAndroid,
            InputStream = input,
            CannedACL = S3CannedACL.Private
        };

        // Every progress event for this request goes to the shared static callback.
        request.StreamTransferProgress += UploadPartProgressEventCallback;

        Debug.Log(message: "S3 - Making HTTP post call");

        // The call returns at once. The callback logs the key and bucket on success, or the
        // exception message on failure.
        Client.PostObjectAsync(request, responseObj =>
        {
            if (responseObj.Exception == null)
            {
                Debug.Log(message: "S3 - " + string.Format("\nobject {0} posted to bucket {1}", responseObj.Request.Key, responseObj.Request.Bucket));
            }
            else
            {
                Debug.Log(message: "S3 - Exception while posting the result object");
                Debug.Log(message: "S3 - " + string.Format("\n receieved error {0}", responseObj.Exception.Message));
            }
        });
    }

    /// <summary>
    /// Same steps as UploadAndroid, but reads IOS/sceneassetbundle and posts under fileNameIOS.
    /// </summary>
    public void UploadIOS()
    {
        plattaform = "IOS";
        Debug.Log(message: "S3 - Retrieving the file");

        var input = new FileStream(path: GetAbsolutePath() + "IOS/sceneassetbundle", mode: FileMode.Open, access: FileAccess.Read, share: FileShare.Read);

        Debug.Log(message: "S3 - Creating request object");

        PostObjectRequest request = new PostObjectRequest()
        {
            Bucket = S3BucketName,
            Key = fileNameIOS,
            InputStream = input,
            CannedACL = S3CannedACL.Private
        };

        request.StreamTransferProgress += UploadPartProgressEventCallback;

        Debug.Log(message: "S3 - Making HTTP post call");

        Client.PostObjectAsync(request, responseObj =>
        {
            if (responseObj.Exception == null)
            {
                Debug.Log(message: "S3 - " + string.Format("\nobject {0} posted to bucket {1}", responseObj.Request.Key, responseObj.Request.Bucket));
            }
            else
            {
                Debug.Log(message: "S3 - Exception while posting the result object");
                Debug.Log(message: "S3 - " + string.Format("\n receieved error {0}", responseObj.Exception.Message));
            }
        });
    }

    /// <summary>
    /// The Editor bundle uses key fileNameEditor, which DeleteObjectEditor also targets.
    /// </summary>
    public void UploadEditor()
    {
        plattaform = "Editor";
        Debug.Log(message: "S3 - Retrieving the file");

        var input = new FileStream(path: GetAbsolutePath() + "Editor/sceneassetbundle", mode: FileMode.Open, access: FileAccess.Read, share: FileShare.Read);

        Debug.Log(message: "S3 - Creating request object");

        PostObjectRequest request = new PostObjectRequest()
        {
            Bucket = S3BucketName,
            Key = fileNameEditor,
            InputStream = input,
            CannedACL = S3CannedACL.Private
        };

        request.StreamTransferProgress += UploadPartProgressEventCallback;

        Debug.Log(message: "S3 - Making HTTP post call");

        Client.PostObjectAsync(request, responseObj =>
        {
            if (responseObj.Exception == null)
            {
                Debug.Log(message: "S3 - " + string.Format("\nobject {0} posted to bucket {1}", responseObj.Request.Key, responseObj.Request.Bucket));
            }
            else
            {
                Debug.Log(message: "S3 - Exception while posting the result object");
                Debug.Log(message: "S3 - " + string.Format("\n receieved error {0}", responseObj.Exception.Message));
            }
        });
    }

    /// <summary>
    /// Multiplies before dividing so integer arithmetic keeps whole percents: 350000 of 1400000
    /// bytes logs 25%.
    /// </summary>
    public static void UploadPartProgressEventCallback(object sender, StreamTransferProgressArgs e)
    {
        // Process event. 
        Debug.Log(message: "S3 - Upload - " + (100 * e.TransferredBytes / e.TotalBytes) + "% " + plattaform);
    }

    /// <summary>
    /// Uses the batch delete API with a one-item list. The callback logs each key S3 reports as
    /// deleted, or the exception message.
    /// </summary>
    public void DeleteObjectAndroid()
    {
        List<KeyVersion> toDelete = new List<KeyVersion>();
        toDelete.Add(item: new KeyVersion() {Key = fileNameAndroid,});

        DeleteObjectsRequest multiObjectDeleteRequest = new DeleteObjectsRequest
        {
            BucketName = S3BucketName,
            Objects = toDelete
        };

        Client.DeleteObjectsAsync(multiObjectDeleteRequest, responseObj =>
        {
            Debug.Log(message: "Del - Processing");
            if (responseObj.Exception == null)
            {
                Debug.Log(message: "Del - Got Response");
                Debug.Log(message: "Del - " + string.Format(format: "deleted objects \n"));
                responseObj.Response.DeletedObjects.ForEach(action: dObj => { Debug.Log(message: "Del - " + string.Format(format: "deleted " + dObj.Key)); });
            }
            else
            {
                Debug.Log(message: "Del - Got Exception - " + responseObj.Exception.Message);
            }
        });
    }

    /// <summary>
    /// Same as DeleteObjectAndroid for key fileNameIOS.
    /// </summary>
    public void DeleteObjectIOS()
    {
        List<KeyVersion> toDelete = new List<KeyVersion>();
        toDelete.Add(item: new KeyVersion() {Key = fileNameIOS,});

        DeleteObjectsRequest multiObjectDeleteRequest = new DeleteObjectsRequest
        {
            BucketName = S3BucketName,
            Objects = toDelete
        };

        Client.DeleteObjectsAsync(multiObjectDeleteRequest, responseObj =>
        {
            Debug.Log(message: "Del - Processing");
            if (responseObj.Exception == null)
            {
                Debug.Log(message: "Del - Got Response");
                Debug.Log(message: "Del - " + string.Format(format: "deleted objects \n"));
                responseObj.Response.DeletedObjects.ForEach(action: dObj => { Debug.Log(message: "Del - " + string.Format(format: "deleted " + dObj.Key)); });
            }
            else
            {
                Debug.Log(message: "Del - Got Exception - " + responseObj.Exception.Message);
            }
        });
    }

    /// <summary>
    /// Same as DeleteObjectAndroid for key fileNameEditor.
    /// </summary>
    public void DeleteObjectEditor()
    {
        List<KeyVersion> toDelete = new List<KeyVersion>();
        toDelete.Add(item: new KeyVersion() {Key = fileNameEditor,});

        DeleteObjectsRequest multiObjectDeleteRequest = new DeleteObjectsRequest
        {
            BucketName = S3BucketName,
            Objects = toDelete
        };

        Client.DeleteObjectsAsync(multiObjectDeleteRequest, responseObj =>
        {
            Debug.Log(message: "Del - Processing");
            if (responseObj.Exception == null)
            {
                Debug.Log(message: "Del - Got Response");
                Debug.Log(message: "Del - " + string.Format(format: "deleted objects \n"));
                responseObj.Response.DeletedObjects.ForEach(action: dObj => { Debug.Log(message: "Del - " + string.Format(format: "deleted " + dObj.Key)); });
            }
            else
            {
                Debug.Log(message: "Del - Got Exception - " + responseObj.Exception.Message);
            }
        });
    }

    /// <summary>
    /// Only logs where the Android and iOS keys would sit inside the AssetBundles folder; the
    /// upload methods read &lt;platform&gt;/sceneassetbundle instead.
    /// </summary>
    public void TestPath()
    {
        Debug.Log(message: "Test Path Android ---<|  " + GetAbsolutePath() + fileNameAndroid + "  |>---");
        Debug.Log(message: "Test Path IOS ---<|  " + GetAbsolutePath() + fileNameIOS + "  |>---");
    }

    /// <summary>
    /// Unescapes the code-base URI (%20 becomes a space), then goes two directories up from the
    /// assembly into AssetBundles/, kept as a local path so a space stays a space. The trailing slash lets callers append a folder directly.
    /// </summary>
    private string GetAbsolutePath()
    {
        // CodeBase is a file URI; UriBuilder.Path yields its path part, still percent-encoded.
        var codeBase = Assembly.GetExecutingAssembly().CodeBase;
        var uri = new UriBuilder(codeBase);
        var path = Uri.UnescapeDataString(uri.Path);

        return
            Path.GetFullPath(
                new Uri(Path.Combine(Path.GetDirectoryName(path), "../../AssetBundles/")).LocalPath);
    }
}
