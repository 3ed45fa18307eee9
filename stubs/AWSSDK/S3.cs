// Stand-in for the AWS SDK for Unity (S3 with Cognito or basic credentials): a bucket is a folder
// under AmazonS3Client.bucketsFolder on this machine; get, post and delete do that work, and each
// callback is answered on the next frame, as the SDK's main-thread dispatcher would.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using Amazon.Runtime;
using Amazon.S3.Model;
using UnityEngine;

namespace Amazon
{
	public class RegionEndpoint
	{
		public static readonly RegionEndpoint USEast1 = new RegionEndpoint { SystemName = "us-east-1" };
		public string SystemName { get; private set; }
		public static RegionEndpoint GetBySystemName(string name) { return new RegionEndpoint { SystemName = name }; }
	}

	/// <summary>Lets the SDK answer on the game's main thread.</summary>
	public static class UnityInitializer
	{
		/// <summary>
		/// Does nothing in this stub, unlike the SDK's, which sets up its main-thread dispatcher;
		/// callbacks here are queued through Engine.nextFrame anyway.
		/// </summary>
		public static void AttachToGameObject(GameObject gameObject) { }
	}
}

namespace Amazon.Runtime
{
	public abstract class AWSCredentials { }

	public class BasicAWSCredentials : AWSCredentials
	{
		public BasicAWSCredentials(string accessKey, string secretKey) { }
	}

	public class StreamTransferProgressArgs : EventArgs
	{
		public long TransferredBytes { get; set; }
		public long TotalBytes { get; set; }
	}

	public class AmazonServiceResult<TRequest, TResponse>
	{
		public TRequest Request { get; set; }
		public TResponse Response { get; set; }
		public Exception Exception { get; set; }
	}

	public delegate void AmazonServiceCallback<TRequest, TResponse>(AmazonServiceResult<TRequest, TResponse> responseObject);

	public class AmazonWebServiceResponse
	{
		public HttpStatusCode HttpStatusCode { get; set; }
	}
}

namespace Amazon.CognitoIdentity
{
	public class CognitoAWSCredentials : AWSCredentials
	{
		public CognitoAWSCredentials(string identityPoolId, RegionEndpoint region) { }
	}
}

namespace Amazon.S3
{
	public enum S3CannedACL { Private, PublicRead }

	public interface IAmazonS3
	{
		void GetObjectAsync(string bucketName, string key, AmazonServiceCallback<GetObjectRequest, GetObjectResponse> callback);
		void PostObjectAsync(PostObjectRequest request, AmazonServiceCallback<PostObjectRequest, PostObjectResponse> callback);
		void DeleteObjectsAsync(DeleteObjectsRequest request, AmazonServiceCallback<DeleteObjectsRequest, DeleteObjectsResponse> callback);
	}

	/// <summary>S3 over folders: bucket B's object K is the file bucketsFolder/B/K.</summary>
	public class AmazonS3Client : IAmazonS3
	{
		/// <summary>Where the buckets are: a setting, pointed at a folder on this machine.</summary>
		public static string bucketsFolder = Path.Combine(Path.GetTempPath(), "s3-buckets");

		/// <summary>
		/// Credentials and region are ignored in this stub, so nothing is signed or sent over a
		/// network, unlike the SDK's client.
		/// </summary>
		public AmazonS3Client(AWSCredentials credentials, RegionEndpoint region) { }

		static string objectPath(string bucket, string key) { return Path.Combine(bucketsFolder, bucket, key); }

		static void answer<TRequest, TResponse>(AmazonServiceCallback<TRequest, TResponse> callback, AmazonServiceResult<TRequest, TResponse> result)
		{
			Engine.nextFrame(() => callback(result));
		}

		public void GetObjectAsync(string bucketName, string key, AmazonServiceCallback<GetObjectRequest, GetObjectResponse> callback)
		{
			var result = new AmazonServiceResult<GetObjectRequest, GetObjectResponse> { Request = new GetObjectRequest { BucketName = bucketName, Key = key } };
			string path = objectPath(bucketName, key);
			if (File.Exists(path))
				result.Response = new GetObjectResponse { HttpStatusCode = HttpStatusCode.OK, ResponseStream = new MemoryStream(File.ReadAllBytes(path)) };
			else
				result.Exception = new AmazonS3Exception("The specified key does not exist.", HttpStatusCode.NotFound);
			answer(callback, result);
		}

		public void PostObjectAsync(PostObjectRequest request, AmazonServiceCallback<PostObjectRequest, PostObjectResponse> callback)
		{
			var result = new AmazonServiceResult<PostObjectRequest, PostObjectResponse> { Request = request };
			try {
				string path = objectPath(request.Bucket, request.Key);
				Directory.CreateDirectory(Path.GetDirectoryName(path));
				using (request.InputStream)
				using (FileStream output = File.Create(path))
					request.InputStream.CopyTo(output);
				long length = new FileInfo(path).Length;
				// Raised once here, after the copy, with every byte done, while the SDK raises
				// progress repeatedly during an upload.
				request.onProgress(new StreamTransferProgressArgs { TransferredBytes = length, TotalBytes = length });
				result.Response = new PostObjectResponse { HttpStatusCode = HttpStatusCode.NoContent };
			} catch (IOException ex) {
				result.Exception = ex;
			}
			answer(callback, result);
		}

		public void DeleteObjectsAsync(DeleteObjectsRequest request, AmazonServiceCallback<DeleteObjectsRequest, DeleteObjectsResponse> callback)
		{
			var response = new DeleteObjectsResponse { HttpStatusCode = HttpStatusCode.OK };
			foreach (KeyVersion key in request.Objects) {
				// VersionId is ignored here, so the key's one file is deleted, where S3 deletes
				// only the named version.
				File.Delete(objectPath(request.BucketName, key.Key));
				response.DeletedObjects.Add(new DeletedObject { Key = key.Key });
			}
			answer(callback, new AmazonServiceResult<DeleteObjectsRequest, DeleteObjectsResponse> { Request = request, Response = response });
		}
	}

	public class AmazonS3Exception : Exception
	{
		public HttpStatusCode StatusCode { get; private set; }
		public AmazonS3Exception(string message, HttpStatusCode status) : base(message) { StatusCode = status; }
	}
}

namespace Amazon.S3.Model
{
	public class GetObjectRequest
	{
		public string BucketName { get; set; }
		public string Key { get; set; }
	}

	public class GetObjectResponse : AmazonWebServiceResponse
	{
		public Stream ResponseStream { get; set; }
	}

	public class PostObjectRequest
	{
		public string Bucket { get; set; }
		public string Key { get; set; }
		public Stream InputStream { get; set; }
		/// <summary>
		/// Stored but never read in this stub: the written file gets no access rule, unlike an S3
		/// object posted with an ACL.
		/// </summary>
		public S3CannedACL CannedACL { get; set; }
		public event EventHandler<StreamTransferProgressArgs> StreamTransferProgress;
		internal void onProgress(StreamTransferProgressArgs e) { StreamTransferProgress?.Invoke(this, e); }
	}

	public class PostObjectResponse : AmazonWebServiceResponse { }

	public class KeyVersion
	{
		public string Key { get; set; }
		public string VersionId { get; set; }
	}

	public class DeleteObjectsRequest
	{
		public string BucketName { get; set; }
		public List<KeyVersion> Objects { get; set; } = new List<KeyVersion>();
	}

	public class DeletedObject
	{
		public string Key { get; set; }
	}

	public class DeleteObjectsResponse : AmazonWebServiceResponse
	{
		public List<DeletedObject> DeletedObjects { get; set; } = new List<DeletedObject>();
	}
}
