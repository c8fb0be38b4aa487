/*
 * Wraps the media endpoints under api/v3/media/ for creating, reading, completing and deleting
 * media addressed by hash. Each call goes through ExecuteRequestAsync with the shared HttpClient
 * and access-token provider. It then checks for the exact success status it expects: 201 for
 * create, 200 for get, 202 for complete and 204 for delete. If a different non-error status comes
 * back, it throws MediaApiException. For an HttpOperationException, a 404 becomes
 * MediaNotFoundException on get and complete and counts as success on delete. Any other status
 * becomes MediaApiException with the original as its inner exception.
 */
using System;
using System.Net.Http;
using System.Net;
using System.Threading.Tasks;
using Microsoft.Rest;
using ObsaDex.CloudServices.Api.Apis.Presentation.Model;
using ObsaDex.CloudServices.Api.OAuth;
using ObsaDex.CloudServices.Api.SystemExtensions;

namespace ObsaDex.CloudServices.Api.Apis.Presentation
{
    public class MediaApi : IMediaApi
    {
        private readonly IOauth2AccessTokenProvider _accessTokenProvider;
        private readonly HttpClient _httpClient;
        private readonly Uri _mediaApiBaseUrl;

        public MediaApi(IOauth2AccessTokenProvider accessTokenProvider, ApiConfig config, HttpClient httpClient)
        {
            _accessTokenProvider = accessTokenProvider;
            _httpClient = httpClient;
            // This base uses the v3 path, unlike the v1 folder and group bases; the trailing slash
            // lets a hash be appended as the last segment.
            _mediaApiBaseUrl = new Uri(new Uri(config.BaseUrl), "api/v3/media/");
        }

        public async Task<BaseMediaDto> CreateAsync(CreateMediaRequest createMediaRequest)
        {
            try
            {
                // Create posts to the collection URL itself, with no hash segment.
                var httpOperationResponse = await _httpClient
                    .ExecuteRequestAsync<BaseMediaDto>(_mediaApiBaseUrl, HttpMethod.Post, createMediaRequest, _accessTokenProvider).ConfigureAwait(false);

                // A response that did not throw can still be rejected here: a 200 instead of 201
                // yields a MediaApiException with no inner exception.
                if (httpOperationResponse.Response.StatusCode != HttpStatusCode.Created)
                {
                    throw new MediaApiException($"Failed to create media, response status: {httpOperationResponse.Response.StatusCode} content: {httpOperationResponse.Response.Content}");
                }

                return httpOperationResponse.Body;
            }
            catch (HttpOperationException ex)
            {
                throw new MediaApiException($"Failed to create media, response status: {ex.Response.StatusCode} content: {ex.Response.Content}", ex);
            }
        }

        public async Task<BaseMediaDto> GetAsync(string hash)
        {
            // Hash "h1" gives .../api/v3/media/h1.
            Uri targetUri = new Uri(_mediaApiBaseUrl, hash);
            try
            {
                var httpOperationResponse = await _httpClient.ExecuteRequestAsync<BaseMediaDto>(targetUri, HttpMethod.Get, null, _accessTokenProvider).ConfigureAwait(false);
                if (httpOperationResponse.Response.StatusCode != HttpStatusCode.OK)
                {
                    throw new MediaApiException($"Failed to get media, response status: {httpOperationResponse.Response.StatusCode} content: {httpOperationResponse.Response.Content}");
                }

                return httpOperationResponse.Body;
            }
            catch (HttpOperationException ex)
            {
                if (ex.Response.StatusCode == HttpStatusCode.NotFound)
                {
                    throw new MediaNotFoundException($"Failed to get media, response status: {ex.Response.StatusCode} content: {ex.Response.Content}", ex);
                }
                throw new MediaApiException($"Failed to get media, response status: {ex.Response.StatusCode} content: {ex.Response.Content}", ex);
            }
        }

        public async Task CompleteAsync(string hash, CompleteMediaRequest completeMediaRequest)
        {
            Uri targetUri = new Uri(_mediaApiBaseUrl, hash);
            try
            {
                // The response is typed as BaseMediaDto, but its body is never used; only the
                // status is checked.
                var httpOperationResponse = await _httpClient
                    .ExecuteRequestAsync<BaseMediaDto>(targetUri, HttpMethod.Put, completeMediaRequest, _accessTokenProvider).ConfigureAwait(false);

                // Only 202 counts as success, so even a 200 or 204 throws MediaApiException.
                if (httpOperationResponse.Response.StatusCode != HttpStatusCode.Accepted)
                {
                    throw new MediaApiException($"Failed to complete media, response status: {httpOperationResponse.Response.StatusCode} content: {httpOperationResponse.Response.Content}");
                }
            }
            catch (HttpOperationException ex)
            {
                if (ex.Response.StatusCode == HttpStatusCode.NotFound)
                {
                    throw new MediaNotFoundException($"Failed to get media, response status: {ex.Response.StatusCode} content: {ex.Response.Content}", ex);
                }

                throw new MediaApiException($"Failed to complete media, response status: {ex.Response.StatusCode} content: {ex.Response.Content}", ex);
            }
        }

        public async Task DeleteAsync(string hash)
        {
            Uri targetUri = new Uri(_mediaApiBaseUrl, hash);

            try
            {
                var httpOperationResponse = await _httpClient.ExecuteRequestAsync<BaseMediaDto>(targetUri, HttpMethod.Delete, null, _accessTokenProvider).ConfigureAwait(false);

                // Only 204 counts as success; a 200 carrying a body would throw.
                if (httpOperationResponse.Response.StatusCode != HttpStatusCode.NoContent)
                {
                    throw new MediaApiException($"Failed to delete media, response status: {httpOperationResponse.Response.StatusCode} content: {httpOperationResponse.Response.Content}");
                }
            }
            catch (HttpOperationException ex)
            {
                if (ex.Response.StatusCode == HttpStatusCode.NotFound)
                {
                    // If we ask to delete something that's already gone, call it a success.
                    return;
                }

                throw new MediaApiException($"Failed to delete media, response status: {ex.Response.StatusCode} content: {ex.Response.Content}", ex);
            }
        }
    }
}
