namespace ObsaDex.CloudServices.Api
{
    /// <summary>
    /// Base URLs for the ObsaDex Cloud APIs.
    /// </summary>
    public static class ApiUrls
    {
        /// <summary>
        /// Base URL for the Storage API.
        /// <para>Do not append a trailing slash ("/").</para>
        /// </summary>
        public static readonly string StorageBaseUrl = "https://storage.cloud.example";

        /// <summary>
        /// Base URL for the Presentation API.
        /// <para>Do not append a trailing slash ("/").</para>
        /// </summary>
        public static readonly string PresentationBaseUrl = "https://presentation.cloud.example";

        /// <summary>
        /// Base URL for the Assets API.
        /// </summary>
        public static readonly string AssetBaseUrl = "https://assets.cloud.example";
    }
}
