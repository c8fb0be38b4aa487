using System;

namespace ObsaDex.CloudServices.Api.Apis.Upload
{
	/// <summary>
	/// Thrown by IFileMetadataApi implementations to indicate a failure while interacting with its service
	/// </summary>
	public class FileMetadataApiException : Exception
	{
		/// <summary>
		/// The message passed in is the service response content when this is thrown from
		/// FileMetadataApi.
		/// </summary>
		public FileMetadataApiException() : base() { }
		public FileMetadataApiException(string message) : base(message) { }
		public FileMetadataApiException(string message, Exception inner) : base(message, inner) { }
	}
}
