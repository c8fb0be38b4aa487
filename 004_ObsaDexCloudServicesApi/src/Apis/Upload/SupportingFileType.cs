/*
 * Names the supporting file type strings as readonly fields rather than constants.
 */
namespace ObsaDex.CloudServices.Api.Apis.Upload
{
	public static class SupportingFileType
	{
		public static readonly string Thumbnail = "thumbnail";
		public static readonly string Xmp = "xmp";
		public static readonly string EncodedMedia = "encodedMedia";
	}
}
