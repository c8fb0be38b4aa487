/*
 * Wraps the group endpoints under api/v1/group/: listing members, adding a member by email and
 * role, and adding or removing media by hash. Each method resolves {groupId}/members or
 * {groupId}/videos against the base and sends the request through ExecuteRequestAsync with the
 * shared HttpClient and access-token provider. It then translates any HttpOperationException by
 * status code. All four methods map 401 and 403 to UnauthorizedUserException and 404 and 400 to
 * EntityNotFoundException. The media calls also map 422 to ArgumentException, the member add maps
 * 409 to UserAlreadyInGroupException, and every other status becomes PresentApiException.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.Rest;
using ObsaDex.CloudServices.Api.Apis.Presentation.Model;
using ObsaDex.CloudServices.Api.OAuth;
using ObsaDex.CloudServices.Api.SystemExtensions;

namespace ObsaDex.CloudServices.Api.Apis.Presentation
{
    public class GroupApi : IGroupApi
    {
        private readonly IOauth2AccessTokenProvider _accessTokenProvider;
        private readonly HttpClient _httpClient;
        private readonly Uri _apiBaseUrl;

        public GroupApi(IOauth2AccessTokenProvider accessTokenProvider, ApiConfig config, HttpClient httpClient)
        {
            _accessTokenProvider = accessTokenProvider;
            _httpClient = httpClient;
            // The trailing slash keeps "group" in the path when group-relative segments are
            // resolved against this base.
            _apiBaseUrl = new Uri(new Uri(config.BaseUrl), "api/v1/group/");
        }
        public async Task<List<GroupMember>> GetGroupMembersAsync(String groupId)
        {
            // groupId is concatenated as given, e.g. "g1" gives .../api/v1/group/g1/members; a
            // groupId containing slashes or dot segments changes which path the resolution
            // produces.
            Uri targetUrl = new Uri(_apiBaseUrl, groupId + "/members");

            try
            {
                // Only the deserialized body is returned; the status code and headers of a
                // successful response are dropped.
                var httpOperationResponse = await _httpClient.ExecuteRequestAsync<List<GroupMember>>(targetUrl, HttpMethod.Get, null, _accessTokenProvider).ConfigureAwait(false);
                return httpOperationResponse.Body;
            }
            catch (HttpOperationException ex)
            {
                switch (ex.Response.StatusCode)
                {
                    case System.Net.HttpStatusCode.Unauthorized:
                    case System.Net.HttpStatusCode.Forbidden:
                        throw new UnauthorizedUserException($"user is not authorized. response status: {ex.Response.StatusCode} content: {ex.Response.Content}", ex);

                    case System.Net.HttpStatusCode.NotFound:
                    case System.Net.HttpStatusCode.BadRequest:
                        throw new EntityNotFoundException($"group was not found. response status: {ex.Response.StatusCode} content: {ex.Response.Content}", ex);

                    default:
                        throw new PresentApiException($"Request failed. response status: {ex.Response.StatusCode} content: {ex.Response.Content}", ex);
                }
            }
        }

        public async Task AddMediaToGroupAsync(string hash, string groupId)
        {
            Uri targetUrl = new Uri(_apiBaseUrl, groupId +  "/videos");
            // Anonymous object whose single member takes its name from the variable, hash.
            var request = new { hash };

            try
            {
                // Non-generic overload: no response body is read, and success simply means no
                // exception was thrown.
                await _httpClient.ExecuteRequestAsync(targetUrl, HttpMethod.Post, request, _accessTokenProvider).ConfigureAwait(false);
            }
            catch (HttpOperationException ex)
            {
                switch (ex.Response.StatusCode)
                {
                    case System.Net.HttpStatusCode.Unauthorized:
                    case System.Net.HttpStatusCode.Forbidden:
                        throw new UnauthorizedUserException($"user is not authorized. response status: {ex.Response.StatusCode} content: {ex.Response.Content}", ex);

                    case System.Net.HttpStatusCode.NotFound:
                    case System.Net.HttpStatusCode.BadRequest:
                        throw new EntityNotFoundException($"group was not found. response status: {ex.Response.StatusCode} content: {ex.Response.Content}", ex);

                    // Matched through a cast to the numeric 422 and reported as media not found.
                    // ArgumentException is not a PresentApiException, so handlers that only catch
                    // that base let it through.
                    case (System.Net.HttpStatusCode)422:
                        throw new ArgumentException($"media was not found. response status: {ex.Response.StatusCode} content: {ex.Response.Content}", ex);

                    default:
                        throw new PresentApiException($"Request failed. response status: {ex.Response.StatusCode} content: {ex.Response.Content}", ex);
                }
            }
        }

        public async Task RemoveMediaFromGroupAsync(string hash, string groupId)
        {
            Uri targetUrl = new Uri(_apiBaseUrl, groupId + "/videos");
            // Same body shape as the add call, but it is sent with a DELETE request, so the hash
            // travels in the body rather than the URL.
            var request = new { hash };

            try
            {
                await _httpClient.ExecuteRequestAsync(targetUrl, HttpMethod.Delete, request, _accessTokenProvider).ConfigureAwait(false);
            }
            catch (HttpOperationException ex)
            {
                switch (ex.Response.StatusCode)
                {
                    case System.Net.HttpStatusCode.Unauthorized:
                    case System.Net.HttpStatusCode.Forbidden:
                        throw new UnauthorizedUserException($"user is not authorized. response status: {ex.Response.StatusCode} content: {ex.Response.Content}", ex);

                    case System.Net.HttpStatusCode.NotFound:
                    case System.Net.HttpStatusCode.BadRequest:
                        throw new EntityNotFoundException($"group was not found. response status: {ex.Response.StatusCode} content: {ex.Response.Content}", ex);

                    case (System.Net.HttpStatusCode)422:
                        throw new ArgumentException($"media was not found. response status: {ex.Response.StatusCode} content: {ex.Response.Content}", ex);

                    default:
                        throw new PresentApiException($"Request failed. response status: {ex.Response.StatusCode} content: {ex.Response.Content}", ex);
                }
            }
        }

        public async Task AddMemberToGroupAsync(string memberEmail, string role, string groupId)
        {
            Uri targetUrl = new Uri(_apiBaseUrl, groupId + "/members");
            // Anonymous body with members memberEmail and role; neither is checked here before
            // sending.
            var request = new { memberEmail, role };

            try
            {
                await _httpClient.ExecuteRequestAsync(targetUrl, HttpMethod.Post, request, _accessTokenProvider).ConfigureAwait(false);
            }
            catch (HttpOperationException ex)
            {
                switch (ex.Response.StatusCode)
                {
                    case System.Net.HttpStatusCode.Unauthorized:
                    case System.Net.HttpStatusCode.Forbidden:
                        throw new UnauthorizedUserException($"user is not authorized. response status: {ex.Response.StatusCode} content: {ex.Response.Content}", ex);

                    case System.Net.HttpStatusCode.NotFound:
                    case System.Net.HttpStatusCode.BadRequest:
                        throw new EntityNotFoundException($"group was not found. response status: {ex.Response.StatusCode} content: {ex.Response.Content}", ex);

                    // A 409 marks an existing membership. UserAlreadyInGroupException derives from
                    // Exception rather than PresentApiException, so callers must catch it
                    // separately.
                    case System.Net.HttpStatusCode.Conflict:
                        throw new UserAlreadyInGroupException($"user is already a group member. response status: {ex.Response.StatusCode} content: {ex.Response.Content}", ex);

                    default:
                        throw new PresentApiException($"Request failed. response status: {ex.Response.StatusCode} content: {ex.Response.Content}", ex);
                }
            }
        }
    }
}
