/*
 * Pairs one batch item's metadata with its status; FileMetadataApi keeps only the Ok items.
 */
namespace ObsaDex.CloudServices.Api.Apis.Upload
{
	public class MultipleMetadataResponse
	{
		public MetadataResponse Result { get; set; }
		public BatchItemResultStatusEnum StatusCode { get; set; }
	}
}
