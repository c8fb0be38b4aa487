namespace ObsaDex.CloudServices.Api.Tests
{
    using System;
    using System.Net;
    using System.Net.Http;
    using System.Net.Sockets;
    using CloudServer;
    using ObsaDex.CloudServices.Api.Apis.Presentation;
    using ObsaDex.CloudServices.Api.OAuth;

    /// <summary>
    /// The loopback cloud server on a free port, and the API objects made as a caller makes them.
    /// </summary>
    public sealed class ServerFixture : IDisposable
    {
        public ServerFixture()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            Server = new LoopbackCloudServer(port);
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

        public void Dispose()
        {
            Server.Dispose();
            HttpClient.Dispose();
        }
    }
}
