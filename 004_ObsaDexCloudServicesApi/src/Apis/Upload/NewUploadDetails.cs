/*
 * Carries upload options. The file name is required and fixed at construction, parent id and
 * supporting file type can only be set together through the second constructor, and the other
 * options can be set freely.
 */
namespace ObsaDex.CloudServices.Api.Apis.Upload
{
    public class NewUploadDetails
    {
        public NewUploadDetails(string fileName)
        {
            this.FileName = fileName;
        }

        public NewUploadDetails(string fileName, string parentId, string supportingFileType) : this(fileName)
        {
            ParentId = parentId;
            SupportingFileType = supportingFileType;
        }

		public string FileName { get; private set; }
		public IMultiplexingHint MultiplexingHint { get; set; }
		public string SharedStorageId { get; set; }
		public string ParentId { get; private set; }
		public string SupportingFileType { get; private set; }
		public bool ShouldGenerateAssessment { get; set; }
	}
}
