/*
 * Checks how the API clients turn server failures into exceptions: unknown tokens, unknown ids,
 * statuses a client does not map, OAuth error bodies and token refresh. The providers are seeded
 * directly through the fixture, so a test can hand over tokens that the loopback server never
 * issued.
 */
namespace ObsaDex.CloudServices.Api.Tests
{
    using System;
    using System.Threading.Tasks;
    using ObsaDex.CloudServices.Api.Apis.Errors;
    using ObsaDex.CloudServices.Api.Apis.Exceptions;
    using ObsaDex.CloudServices.Api.Apis.Presentation;
    using ObsaDex.CloudServices.Api.Apis.Presentation.Model;
    using ObsaDex.CloudServices.Api.Apis.Upload;
    using ObsaDex.CloudServices.Api.OAuth;
    using Xunit;

    public class ErrorPathTests : IClassFixture<ServerFixture>
    {
        private readonly ServerFixture _fixture;

        public ErrorPathTests(ServerFixture fixture)
        {
            _fixture = fixture;
        }

        [Fact]
        public async Task TokenTheServerDoesNotKnowIsUnauthorised()
        {
            // By its own expiry the token is still valid, so it is sent as it is and only the
            // server can reject it. The user API and the metadata API report that rejection with
            // different exception types.
            var provider = _fixture.Provider(new ObsaDexAccessToken { AccessToken = "forged", ExpiresAtUtc = DateTime.UtcNow.AddHours(1) });
            await Assert.ThrowsAsync<UnauthorizedUserException>(() => _fixture.Factory.CreateUserApi(provider).GetProfileAsync());
            await Assert.ThrowsAsync<UnauthorizedException>(() => _fixture.MetadataApi(provider).SetAsync("x", new MetadataEntry { Name = "n" }));
        }

        [Fact]
        public async Task UnknownIdsAreNotFound()
        {
            var provider = _fixture.NewUser();
            // A fresh user is signed in but was never provisioned, so even their own profile is
            // not found.
            await Assert.ThrowsAsync<EntityNotFoundException>(() => _fixture.Factory.CreateGroupApi(provider).GetGroupMembersAsync("no-such-group"));
            await Assert.ThrowsAsync<EntityNotFoundException>(() => _fixture.Factory.CreateUserApi(provider).GetProfileAsync());
            await Assert.ThrowsAsync<IdNotFoundException>(() => _fixture.MetadataApi(provider).GetAsync("no-such-file"));
        }

        [Fact]
        public async Task UnexpectedStatusesBecomeTheGeneralErrors()
        {
            var provider = _fixture.NewUser();
            // Two users are provisioned, and the first then asks for the second one's groups.
            var me = (await provider.GetAccessTokenAsync()).ObsadexId;
            var users = _fixture.Factory.CreateUserApi(provider);
            await users.EnsureUserIsProvisionedAsync(me + "@example.com");
            var other = _fixture.NewUser();
            var otherId = (await other.GetAccessTokenAsync()).ObsadexId;
            await _fixture.Factory.CreateUserApi(other).EnsureUserIsProvisionedByObsaDexIdAsync(otherId);

            // 403 is not one of UserApi's mapped statuses.
            await Assert.ThrowsAsync<PresentApiException>(() => users.GetGroupsAsync(new GetUserGroupsRequest(otherId)));
            await _fixture.Factory.CreateGroupApi(provider).AddMemberToGroupAsync(me + "@example.com", "member", CloudServer.LoopbackCloudServer.SeedGroupId);
            // After joining the seed group, adding media that does not exist fails with
            // ArgumentException.
            await Assert.ThrowsAsync<ArgumentException>(() => _fixture.Factory.CreateGroupApi(provider).AddMediaToGroupAsync("no-such-media", CloudServer.LoopbackCloudServer.SeedGroupId));
        }

        [Fact]
        public async Task UnknownRefreshTokenGivesTheOAuthErrorsException()
        {
            // The seed has no expiry, so the provider refreshes at once, and the server rejects a
            // refresh token it never issued.
            var provider = _fixture.Provider(new ObsaDexAccessToken { AccessToken = "old", RefreshToken = "never-issued" });
            await Assert.ThrowsAsync<InvalidGrantException>(() => provider.GetAccessTokenAsync());
        }

        [Theory]
        [InlineData("{\"error\":\"invalid_request\",\"error_description\":\"invalid_credentials\"}", AccessTokenError.InvalidRequest, AccessTokenErrorDetail.InvalidCredentials)]
        [InlineData("{\"error\":\"invalid_client\"}", AccessTokenError.InvalidClient, AccessTokenErrorDetail.Unknown)]
        [InlineData("{\"error\":\"server_on_fire\"}", AccessTokenError.Unknown, AccessTokenErrorDetail.Unknown)]
        [InlineData("{\"access_token\":\"a\"}", AccessTokenError.None, AccessTokenErrorDetail.Unknown)]
        [InlineData("not json", AccessTokenError.None, AccessTokenErrorDetail.Unknown)]
        public void OAuthErrorBodiesMapOntoTheEnums(string body, AccessTokenError error, AccessTokenErrorDetail detail)
        {
            // Parse maps known error and description strings onto the enums and an unrecognised
            // error string to Unknown. A body with no error field, or one that is not JSON, gives
            // None.
            var parsed = AccessTokenErrorResponse.Parse(body);
            Assert.Equal(error, parsed.Error);
            Assert.Equal(detail, parsed.ErrorDetail);
        }

        [Fact]
        public async Task TokenDueForRefreshIsRefreshedOnceAndCached()
        {
            var pair = _fixture.Server.SignIn("refresh-user");
            // The token expires in 10 seconds, and the provider refreshes it before use; the new
            // token must last beyond 30 minutes.
            var provider = _fixture.Provider(new ObsaDexAccessToken { AccessToken = pair.AccessToken, RefreshToken = pair.RefreshToken, ExpiresAtUtc = DateTime.UtcNow.AddSeconds(10) });

            var refreshed = await provider.GetAccessTokenAsync();
            Assert.NotEqual(pair.AccessToken, refreshed.AccessToken);
            Assert.Equal("refresh-user", refreshed.ObsadexId);
            Assert.False(refreshed.WillBeExpiredIn(TimeSpan.FromMinutes(30)));
            // A second call returns the very same object, so the refreshed token is cached and not
            // refreshed again.
            Assert.Same(refreshed, await provider.GetAccessTokenAsync());
        }
    }
}
