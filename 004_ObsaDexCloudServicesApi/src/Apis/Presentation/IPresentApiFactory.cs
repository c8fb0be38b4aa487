/*
 * Builds the presentation API clients. Four of the five are given an access token provider; the
 * instance information client is built without one.
 */
using ObsaDex.CloudServices.Api.OAuth;

namespace ObsaDex.CloudServices.Api.Apis.Presentation
{
    public interface IPresentApiFactory
    {
        IUserApi CreateUserApi(IOauth2AccessTokenProvider accessTokenProvider);
        IMediaApi CreateMediaApi(IOauth2AccessTokenProvider accessTokenProvider);
        IInstanceInformationApi CreateInstanceInformationApi();
        IGroupApi CreateGroupApi(IOauth2AccessTokenProvider accessTokenProvider);
        IFolderApi CreateFolderApi(IOauth2AccessTokenProvider accessTokenProvider);
    }
}
