namespace ObsaDex.CloudServices.Api.OAuth
{
    public static class OAuthConstants
    {
        /// <summary>
        /// Relative path of the token server's OAuth 2 endpoints, resolved against its base URL.
        /// </summary>
        public const string OAuthVersionPath = "oauth2/";
    }
}
