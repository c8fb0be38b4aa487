namespace ObsaDex.CloudServices.Api.Tests
{
    using System;
    using System.Net.Http;
    using CloudServer;
    using ObsaDex.CloudServices.Api.Apis.Presentation;
    using ObsaDex.CloudServices.Api.Apis.Upload;
    using ObsaDex.CloudServices.Api.OAuth;
    using TestShared;

    /// <summary>
    /// The loopback cloud server on a free port, and the API objects made as a caller makes them.
    /// </summary>
    public sealed class ServerFixture : IDisposable
    {
        public ServerFixture()
        {
            Server = new LoopbackCloudServer(FreePort.Find());
            Server.Start();
            Factory = new PresentApiFactory(new ApiConfig { BaseUrl = Server.BaseUrl }, HttpClient);
        }

        public LoopbackCloudServer Server { get; }

        public HttpClient HttpClient { get; } = new HttpClient();

        public PresentApiFactory Factory { get; }

        /// <summary>
        /// A provider seeded as a caller seeds it: with a pair of unknown expiry, so the first use
        /// refreshes it through the token endpoint.
        /// </summary>
        public ExistingTokenPairAccessTokenProvider NewUser()
        {
            var refreshToken = Server.SignIn("signed-in-" + Guid.NewGuid().ToString("N")).RefreshToken;
            return Provider(new ObsaDexAccessToken { AccessToken = "unknown", RefreshToken = refreshToken });
        }

        public ExistingTokenPairAccessTokenProvider Provider(ObsaDexAccessToken seed)
        {
            return new ExistingTokenPairAccessTokenProvider(new AccessTokenRequestConfig("test-client", "secret", Server.BaseUrl), HttpClient, seed);
        }

        public FileMetadataApi MetadataApi(IOauth2AccessTokenProvider provider)
        {
            return new FileMetadataApi(provider, new Uri(Server.BaseUrl), HttpClient);
        }

        public void Dispose()
        {
            Server.Dispose();
            HttpClient.Dispose();
        }
    }
}
