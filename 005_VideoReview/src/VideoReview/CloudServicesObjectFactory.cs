/*
 * Builds the cloud objects the upload path needs. These are a storage client whose base address
 * and client group both follow the chosen server environment, and an OAuth access-token provider
 * seeded from the tokens the user signed in with. A non-empty VIDEOREVIEW_STORAGE_URL environment
 * variable replaces the storage address, while the client group is always taken from the
 * environment.
 */
using System.Net.Http;
using ObsaDex.CloudServices.Api.Clients.Upload;
using ObsaDex.CloudServices.Api.OAuth;
using ObsaDex.ExtensibilityFramework.Plugins;
using IStorageClient = ObsaDex.CloudServices.Api.Clients.Upload.IStorageClient;
using ClientGroupMultiplexingHint = ObsaDex.CloudServices.Api.ClientGroupMultiplexingHint;
using IMultiplexingHint = ObsaDex.CloudServices.Api.IMultiplexingHint;

namespace VideoReview
{
    public class CloudServicesObjectFactory : ICloudServicesObjectFactory
    {
        /// <summary>
        /// Storage base addresses per environment; the switch in CreateStorageClient picks one.
        /// </summary>
        private const string _storageAPIBaseDev = "https://storage.dev.example/";
        private const string _storageAPIBaseStage = "https://storage.stage.example/";
        private const string _storageAPIBaseLive = "https://storage.live.example/";
        // This plugin is hardcoded to talk to the Shared Storage API, but still uses client groups as needed.
        private const string _videoReviewClientGroupDev = "YOUR_DEV_CLIENT_GROUP_ID";
        private const string _videoReviewClientGroupStage = "YOUR_STAGE_CLIENT_GROUP_ID";
        private const string _videoReviewClientGroupLive = "YOUR_LIVE_CLIENT_GROUP_ID";

        /// <summary>
        /// An environment outside the three known values gives an empty base address unless the
        /// override variable is set. The multiplexing hint is attached whichever address ends up in
        /// use.
        /// </summary>
        public IStorageClient CreateStorageClient(HttpClient httpClient,
                                                  IOauth2AccessTokenProvider accessTokenProvider,
                                                  ObsaDex.WPF.Server.Environment serverEnvironment)
        {
            string storageAPIBaseAddress;

            switch (serverEnvironment)
            {
                case ObsaDex.WPF.Server.Environment.Development:
                    storageAPIBaseAddress = _storageAPIBaseDev;
                    break;

                case ObsaDex.WPF.Server.Environment.Stage:
                    storageAPIBaseAddress = _storageAPIBaseStage;
                    break;

                case ObsaDex.WPF.Server.Environment.Live:
                    storageAPIBaseAddress = _storageAPIBaseLive;
                    break;

                default:
                    storageAPIBaseAddress = string.Empty;
                    break;
            }

            // Setting for runs against a stand-in server (e.g. http://127.0.0.1:5080/); unset, the
            // fixed addresses above apply.
            var overridden = System.Environment.GetEnvironmentVariable("VIDEOREVIEW_STORAGE_URL");
            // Only a non-empty value overrides the address. The client group below still comes
            // from serverEnvironment.
            if (!string.IsNullOrEmpty(overridden))
            {
                storageAPIBaseAddress = overridden;
            }

            return new StorageClient(httpClient, accessTokenProvider, storageAPIBaseAddress)
            {
                MultiplexingHint = VideoReviewMultiplexingHint(serverEnvironment)
            };
        }

        /// <summary>
        /// Unlike the base address, an unknown environment falls back to the live client group
        /// rather than to an empty value.
        /// </summary>
        private IMultiplexingHint VideoReviewMultiplexingHint(ObsaDex.WPF.Server.Environment serverEnvironment)
        {
            string clientGroup;

            switch (serverEnvironment)
            {
                case ObsaDex.WPF.Server.Environment.Development:
                    clientGroup = _videoReviewClientGroupDev;
                    break;

                case ObsaDex.WPF.Server.Environment.Stage:
                    clientGroup = _videoReviewClientGroupStage;
                    break;

                case ObsaDex.WPF.Server.Environment.Live:
                    clientGroup = _videoReviewClientGroupLive;
                    break;
                default:
                    clientGroup = _videoReviewClientGroupLive;
                    break;
            }

            return new ClientGroupMultiplexingHint(clientGroup);
        }

        /// <summary>
        /// Combines the client id, secret and STS address from authInfo with the stored access and
        /// refresh tokens, and hands the provider the same httpClient that the caller passed in.
        /// </summary>
        public IOauth2AccessTokenProvider CreateExistingTokenPairAccessTokenProvider(HttpClient httpClient,
                                                                                     OAuthAuthenticationInfo authInfo)
        {
            var config = new AccessTokenRequestConfig(authInfo.ClientID, authInfo.ClientSecret, authInfo.StsUrl);
            var existingAccessToken = new ObsaDexAccessToken
            {
                AccessToken = authInfo.AccessToken,
                RefreshToken = authInfo.RefreshToken
            };
            return new ExistingTokenPairAccessTokenProvider(config, httpClient, existingAccessToken);
        }
    }
}
