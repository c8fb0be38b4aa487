/*
 * Holds one name/value metadata pair sent to or read from the service.
 */
namespace ObsaDex.CloudServices.Api.Apis.Upload
{
	public class MetadataEntry
	{
		public string Name { get; set; }
		public string Value { get; set; }

		public MetadataEntry()
		{
		}
	}
}
