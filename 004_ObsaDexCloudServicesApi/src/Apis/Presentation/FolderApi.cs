/*
 * Wraps the presentation service's folder endpoints under api/v1/folder/. Each call builds a
 * target URI from that base and sends the request through the ExecuteRequestAsync extension, using
 * the shared HttpClient and the caller's access-token provider. On success it returns the
 * deserialized FolderDto. An HttpOperationException is translated by status code: 401 and 403
 * become UnauthorizedUserException, 404 and 400 become EntityNotFoundException, and anything else
 * becomes PresentApiException. Each translated exception keeps the original as its inner exception
 * and puts the status and response content in its message.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.Rest;
using ObsaDex.CloudServices.Api.Apis.Presentation.Model;
using ObsaDex.CloudServices.Api.OAuth;
using ObsaDex.CloudServices.Api.SystemExtensions;

namespace ObsaDex.CloudServices.Api.Apis.Presentation
{
    public class FolderApi : IFolderApi
    {
        /// <summary>
        /// Path segment resolved against the base URL to address the root folder, giving
        /// .../api/v1/folder/root.
        /// </summary>
        private const string _rootFolder = "root";
        private readonly IOauth2AccessTokenProvider _accessTokenProvider;
        private readonly HttpClient _httpClient;
        private readonly Uri _folderApiBaseUrl;

        public FolderApi(IOauth2AccessTokenProvider accessTokenProvider, ApiConfig config, HttpClient httpClient)
        {
            _accessTokenProvider = accessTokenProvider;
            _httpClient = httpClient;
            _folderApiBaseUrl = new Uri(new Uri(config.BaseUrl), "api/v1/folder/");
        }

        public async Task<FolderDto> CreateFolderAsync(string obsaDexId, string name, string parentFolderHash = null)
        {
            // Only the id and the name go in the body; the parent folder is addressed through the
            // URL path.
            CreateFolderRequest request = new CreateFolderRequest
            {
                ObsaDexId = obsaDexId,
                Name = name
            };

            // The parent hash becomes the last path segment, e.g. hash "ab12" gives
            // .../api/v1/folder/ab12.
            Uri targetUrl = new Uri(_folderApiBaseUrl, parentFolderHash);
            try
            {
                // The two trailing nulls are passed explicitly to the extension's remaining
                // parameters, which GetRootFolderAsync leaves at their defaults.
                var httpOperationResponse = await _httpClient.ExecuteRequestAsync<FolderDto>(targetUrl, HttpMethod.Post, request, _accessTokenProvider, null, null).ConfigureAwait(false);
                return httpOperationResponse.Body;
            }
            catch (HttpOperationException ex)
            {
                switch (ex.Response.StatusCode)
                {
                    case System.Net.HttpStatusCode.Unauthorized:
                    case System.Net.HttpStatusCode.Forbidden:
                        throw new UnauthorizedUserException($"user is not authorized. status code: {ex.Response.StatusCode} content: {ex.Response.Content}", ex);

                    case System.Net.HttpStatusCode.NotFound:
                    case System.Net.HttpStatusCode.BadRequest:
                        // A 400 is reported the same way as a 404, so callers cannot tell a
                        // malformed request from a missing folder by exception type.
                        throw new EntityNotFoundException($"folder was not found. status code: {ex.Response.StatusCode} content: {ex.Response.Content}", ex);

                    default:
                        throw new PresentApiException($"request failed. status code: {ex.Response.StatusCode} content: {ex.Response.Content}", ex);
                }
            }
        }

        public async Task<FolderDto> GetRootFolderAsync(string obsaDexId)
        {
            // The user is chosen by a userId query parameter rather than a path segment, e.g.
            // .../api/v1/folder/root?userId=<obsaDexId>.
            Uri targetUri = new Uri(_folderApiBaseUrl, _rootFolder).AddQueryString("userId", obsaDexId);

            try
            {
                var httpOperationResponse = await _httpClient.ExecuteRequestAsync<FolderDto>(targetUri, HttpMethod.Get, null, _accessTokenProvider).ConfigureAwait(false);
                return httpOperationResponse.Body;
            }
            catch (HttpOperationException ex)
            {
                switch (ex.Response.StatusCode)
                {
                    case System.Net.HttpStatusCode.Unauthorized:
                    case System.Net.HttpStatusCode.Forbidden:
                        throw new UnauthorizedUserException($"user is not authorized. status code: {ex.Response.StatusCode} content: {ex.Response.Content}", ex);

                    case System.Net.HttpStatusCode.NotFound:
                    case System.Net.HttpStatusCode.BadRequest:
                        throw new EntityNotFoundException($"folder was not found. status code: {ex.Response.StatusCode} content: {ex.Response.Content}", ex);

                    default:
                        throw new PresentApiException($"request failed. status code: {ex.Response.StatusCode} content: {ex.Response.Content}", ex);
                }
            }
        }
    }
}
