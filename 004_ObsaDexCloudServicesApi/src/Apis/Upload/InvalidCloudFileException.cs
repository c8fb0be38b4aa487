using System;

namespace ObsaDex.CloudServices.Api.Apis.Upload
{
	/// <summary>
	/// Thrown by IStorageApi implementations in the event that a file fails to validate as a "good" file
	/// </summary>
	public class InvalidCloudFileException : StorageApiException
    {
		/// <summary>
		/// This derives from StorageApiException, so catch blocks for that type also catch this
		/// one.
		/// </summary>
		public InvalidCloudFileException() : base() { }
		public InvalidCloudFileException(string message) : base(message) { }
		public InvalidCloudFileException(string message, Exception inner) : base(message, inner) { }
	}
}
