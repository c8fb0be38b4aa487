/*
 * Builds the presentation API clients and hands each new instance the factory's ApiConfig and
 * HttpClient, so all clients share one HttpClient and one base URL. The access-token provider is
 * supplied on each call, so one factory can create clients for different users. Every Create
 * method returns a fresh instance.
 */
using System.Net.Http;
using ObsaDex.CloudServices.Api.OAuth;

namespace ObsaDex.CloudServices.Api.Apis.Presentation
{
    public class PresentApiFactory : IPresentApiFactory
    {
        readonly ApiConfig _config;
        readonly HttpClient _httpClient;

        public PresentApiFactory(ApiConfig config, HttpClient httpClient)
        {
            _config = config;
            _httpClient = httpClient;
        }

        public IUserApi CreateUserApi(IOauth2AccessTokenProvider accessTokenProvider)
        {
            return new UserApi(accessTokenProvider, _config, _httpClient);
        }

        public IMediaApi CreateMediaApi(IOauth2AccessTokenProvider accessTokenProvider)
        {
            return new MediaApi(accessTokenProvider, _config, _httpClient);
        }

        /// <summary>
        /// Takes no token provider because the instance information client sends its request
        /// without one.
        /// </summary>
        public IInstanceInformationApi CreateInstanceInformationApi()
        {
            return new InstanceInformationApi(_config, _httpClient);
        }

        public IGroupApi CreateGroupApi(IOauth2AccessTokenProvider accessTokenProvider)
        {
            return new GroupApi(accessTokenProvider, _config, _httpClient);
        }

        public IFolderApi CreateFolderApi(IOauth2AccessTokenProvider accessTokenProvider)
        {
            return new FolderApi(accessTokenProvider, _config, _httpClient);
        }
    }
}
