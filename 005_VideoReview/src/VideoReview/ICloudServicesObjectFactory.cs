/*
 * Factory contract for cloud-service objects: an access-token provider built from existing
 * authentication info, and a storage client that uses that provider, an HttpClient and a server
 * environment.
 */
using System.Net.Http;
using ObsaDex.CloudServices.Api;
using ObsaDex.CloudServices.Api.Clients.Upload;
using ObsaDex.CloudServices.Api.OAuth;
using ObsaDex.ExtensibilityFramework.Plugins;
using static ObsaDex.WPF.Server;

namespace VideoReview
{
    public interface ICloudServicesObjectFactory
    {
        IStorageClient CreateStorageClient(HttpClient httpClient, IOauth2AccessTokenProvider accessTokenProvider, Environment serverEnvironment);
        IOauth2AccessTokenProvider CreateExistingTokenPairAccessTokenProvider(HttpClient httpClient, OAuthAuthenticationInfo authInfo);
    }
}
