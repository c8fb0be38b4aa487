namespace ObsaDex.CloudServices.Api.Apis.Upload
{
    /// <summary>
    /// Upload taken from a remote URL rather than from streamed bytes. Leave FileName null to keep
    /// the name of the source file.
    /// </summary>
    public class NewUploadFromUrlDetails
    {
        /// <summary>
        /// Url to uploaded file
        /// </summary>
        public string FileUrl { get; set; }

        /// <summary>
        /// MultiplexingHint
        /// </summary>
        public IMultiplexingHint MultiplexingHint { get; set; }

        /// <summary>
        /// Indicates if a media assessment should be generated
        /// </summary>
        public bool ShouldGenerateAssessment { get; set; }

        /// <summary>
        /// The MIME section of the upload file (if it is known)
        /// </summary>
        public string ContentType { get; set; }

        /// <summary>
        /// The name of the file to create at the upload location (optional, defaults to file name from source)
        /// </summary>
        public string FileName { get; set; }
    }
}
