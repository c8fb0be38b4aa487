using System;

namespace ObsaDex.CloudServices.Api.Apis.Upload
{
	/// <summary>
	/// Thrown by IStorageApi implementations to indicate a failure while interacting with its service
	/// </summary>
	public class StorageApiException : Exception
    {
		/// <summary>
		/// Base type for the storage exceptions, so one catch of this type handles all of them.
		/// </summary>
		public StorageApiException() : base() { }
		public StorageApiException(string message) : base(message) { }
		public StorageApiException(string message, Exception inner) : base(message, inner) { }
	}
}
