/*
 * Data contract that reads the fileId and fileUri JSON keys into strings.
 */
using System.Runtime.Serialization;
using ObsaDex.CloudServices.Api.Models;

namespace ObsaDex.CloudServices.Api.Apis.Upload
{
	[DataContract]
	public class NewResult
	{
		[DataMember(Name = "fileId")]
		public string FileId { get; set; }

		[DataMember(Name = "fileUri")]
		public string FileUri { get; set; }
	}
}
