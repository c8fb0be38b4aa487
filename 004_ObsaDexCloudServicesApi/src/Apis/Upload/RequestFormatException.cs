using System;

namespace ObsaDex.CloudServices.Api.Apis.Upload
{
	/// <summary>
	/// Thrown by IStorageApi implementations when the endpoint is hit with an invalid request
	/// </summary>
	public class RequestFormatException : StorageApiException
    {
		/// <summary>
		/// FileMetadataApi throws this for a 422 response, although the type derives from
		/// StorageApiException.
		/// </summary>
		public RequestFormatException() : base() { }
		public RequestFormatException(string message) : base(message) { }
		public RequestFormatException(string message, Exception inner) : base(message, inner) { }
	}
}
