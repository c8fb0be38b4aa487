/*
 * Carries settable options for an upload identified by destination and publish ids, plus a content
 * type.
 */
namespace ObsaDex.CloudServices.Api.Apis.Upload
{
    public class NewUploadFromDestinationAndPublishDetails
    {
		public string DestinationId { get; set; }
		public string PublishId { get; set; }
		public IMultiplexingHint MultiplexingHint { get; set; }
		public bool ShouldGenerateAssessment { get; set; }
		public string ContentType { get; set; }
	}
}
