/*
 * Describes one file's metadata as returned by the service. The constructor starts both lists
 * empty, so they stay non-null unless a caller or deserializer sets them to null.
 */
using System;
using System.Collections.Generic;

namespace ObsaDex.CloudServices.Api.Apis.Upload
{
	public class MetadataResponse
	{
		public MetadataResponse()
		{
			Metadata = new List<MetadataEntry>();
			Thumbnails = new List<Thumbnail>();
		}

		public List<MetadataEntry> Metadata { get; set; }

		public List<Thumbnail> Thumbnails { get; set; }

		public string Id { get; set; }

		public bool IsReady { get; set; }

		public DateTime UploadDateTime { get; set; }

		public long ViewCount { get; set; }

		public Uri ContentUrl { get; set; }
	}
}
