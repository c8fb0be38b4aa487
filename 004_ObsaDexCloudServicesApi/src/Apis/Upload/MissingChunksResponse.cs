/*
 * Defines an exception that can carry the list of chunks reported missing, and a data contract
 * that reads that list from the JSON key missingChunks. MissingChunks on the exception stays null
 * unless one of the three list-taking constructors sets it, and each of those stores the list
 * reference as given rather than a copy.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ObsaDex.CloudServices.Api.Models;

namespace ObsaDex.CloudServices.Api.Apis.Upload
{
	public class MissingChunksException : Exception
	{
		public List<ChunkMetadata> MissingChunks { get; private set; }

		public MissingChunksException()
		{
		}

		public MissingChunksException(string message) 
			: base(message)
		{
		}

		public MissingChunksException(string message, Exception exception)
			: base(message, exception)
		{
		}

		public MissingChunksException(List<ChunkMetadata> missingChunks) : base()
		{
			this.MissingChunks = missingChunks;
		}

		public MissingChunksException(string message, List<ChunkMetadata> missingChunks) 
			: base(message)
		{
			this.MissingChunks = missingChunks;
		}

		public MissingChunksException(string message, Exception exception, List<ChunkMetadata> missingChunks) 
			: base(message, exception)
		{
			this.MissingChunks = missingChunks;
		}
	}

	[DataContract]
	public class MissingChunksResponse
    {
		[DataMember(Name = "missingChunks")]
		public List<ChunkMetadata> MissingChunks { get; set; }
	}
}
