/*
 * Client for the service's user endpoints: it provisions users, reads the caller's profile and
 * lists a user's groups. Every call builds a URI under one base address fixed in the constructor
 * and sends it through the ExecuteRequestAsync extension on the shared HttpClient, passing it the
 * token provider. Each call catches HttpOperationException and rethrows by status code: 401
 * becomes UnauthorizedUserException, 404 and 400 become EntityNotFoundException, and anything else
 * becomes PresentApiException, each wrapping the original exception. The two public provisioning
 * methods share one private POST.
 */
namespace ObsaDex.CloudServices.Api.Apis.Presentation
{
    using System;
    using System.Collections.Generic;
    using System.Net;
    using System.Net.Http;
    using System.Threading.Tasks;

    using Microsoft.Rest;
    using ObsaDex.CloudServices.Api.Apis.Presentation.Model;
    using ObsaDex.CloudServices.Api.OAuth;
    using ObsaDex.CloudServices.Api.SystemExtensions;

    public class UserApi : IUserApi
    {
        /// <summary>
        /// Passed to every request, and also queried directly in GetGroupsAsync to resolve "me".
        /// </summary>
        private IOauth2AccessTokenProvider _accessTokenProvider;
        private HttpClient _httpClient;
        /// <summary>
        /// Ends in a slash, so relative paths such as "profile" are appended beneath user/ rather
        /// than replacing it.
        /// </summary>
        private readonly Uri _userApiBaseUrl;

        public UserApi(
            IOauth2AccessTokenProvider accessTokenProvider,
            ApiConfig config,
            HttpClient httpClient)
        {
            _accessTokenProvider = accessTokenProvider;
            _httpClient = httpClient;
            // Relative resolution drops the last segment of BaseUrl unless it ends in a slash: a
            // base path /svc gives /api/v1/user/, while /svc/ gives /svc/api/v1/user/.
            _userApiBaseUrl = new Uri(new Uri(config.BaseUrl), "api/v1/user/");
        }

        /// <summary>
        /// Posts a request that carries only the id. The response body is discarded and true is
        /// returned whenever no exception was thrown, so the method never returns false.
        /// </summary>
        public async Task<bool> EnsureUserIsProvisionedByObsaDexIdAsync(string obsaDexId)
        {
            var provisionUserRequest = new ProvisionUserRequest
            {
                ObsaDexId = obsaDexId
            };
            
            // ConfigureAwait(false) lets the continuation run without the caller's synchronization
            // context.
            await EnsureUserIsProvisionedInternalAsync(provisionUserRequest)
                      .ConfigureAwait(false);

            return true;
        }
        
        /// <summary>
        /// Posts the email address and optional display name, leaving ObsaDexId null, and returns
        /// the server's response body.
        /// </summary>
        public async Task<ProvisionUserResponse> EnsureUserIsProvisionedAsync(string emailAddress, string displayName = null)
        {
            var request = new ProvisionUserRequest
            {
                EmailAddress = emailAddress,
                DisplayName = displayName
            };

            return await EnsureUserIsProvisionedInternalAsync(request).ConfigureAwait(false);
        }

        /// <summary>
        /// GETs user/profile and returns the response body as a PresentProfile.
        /// </summary>
        public async Task<PresentProfile> GetProfileAsync()
        {
            var requestUri = new Uri(_userApiBaseUrl, "profile");
            try
            {
                var result = await _httpClient
                                   .ExecuteRequestAsync<PresentProfile>(
                                       requestUri,
                                       HttpMethod.Get,
                                       null,
                                       _accessTokenProvider)
                                   .ConfigureAwait(false);
                return result.Body;
            }
            catch (HttpOperationException operationException)
            {
                // NotFound and BadRequest both become EntityNotFoundException. The status code and
                // response content go into the message, and the original exception is kept as the
                // inner exception.
                switch (operationException.Response.StatusCode)
                {
                    case HttpStatusCode.Unauthorized:
                        throw new UnauthorizedUserException(
                            $"user is not authorized. status code: {operationException.Response.StatusCode} content: {operationException.Response.Content}",
                            operationException);
                    case HttpStatusCode.NotFound:
                    case HttpStatusCode.BadRequest:
                        throw new EntityNotFoundException(
                            $"user was not found. status code: {operationException.Response.StatusCode} content: {operationException.Response.Content}",
                            operationException);
                    default:
                        throw new PresentApiException(
                            $"request failed. status code: {operationException.Response.StatusCode} content: {operationException.Response.Content}",
                            operationException);
                }
            }
        }

        /// <summary>
        /// Lists the groups of the requested user, resolving "me" first. A null request throws
        /// before any network call is made.
        /// </summary>
        public async Task<List<GroupResponse>> GetGroupsAsync(GetUserGroupsRequest getUserGroupsRequest)
        {
            if (getUserGroupsRequest == null)
            {
                throw new ArgumentNullException(nameof(getUserGroupsRequest), "getUserGroupsRequest cannot be null");
            }

            var userToLookup = getUserGroupsRequest.ObsaDexId;

            // look up the access token's ObsaDexId if the id is "me" or empty
            if (getUserGroupsRequest.ObsaDexId == "me"
                || string.IsNullOrWhiteSpace(getUserGroupsRequest.ObsaDexId))
            {
                // The "me" test above is exact and case-sensitive, so "Me" would be sent as a
                // literal id. Null, empty or whitespace ids also resolve here to the token's
                // ObsadexId.
                var accessTokenInfo = await this._accessTokenProvider.GetAccessTokenAsync().ConfigureAwait(false);
                userToLookup = accessTokenInfo.ObsadexId;
            }

            // For the id abc, this resolves to .../api/v1/user/abc/groups under the base address.
            var requestUri = new Uri(_userApiBaseUrl, $"{userToLookup}/groups");
            // Take is added whenever it has a value, including 0 or negative numbers. It is
            // formatted with the invariant culture, so the number carries no culture-specific
            // characters.
            if (getUserGroupsRequest.Take.HasValue)
            {
                requestUri = requestUri.AddQueryString("take", getUserGroupsRequest.Take.Value.ToString(System.Globalization.CultureInfo.InvariantCulture));     
            }

            // A null, empty or whitespace From is left out rather than sent empty.
            if (!string.IsNullOrWhiteSpace(getUserGroupsRequest.From))
            {
                requestUri = requestUri.AddQueryString("from", getUserGroupsRequest.From);
            }

            try
            {
                var result = await _httpClient
                                   .ExecuteRequestAsync<List<GroupResponse>>(
                                       requestUri,
                                       HttpMethod.Get,
                                       null,
                                       _accessTokenProvider)
                                   .ConfigureAwait(false);
                return result.Body;
            }
            catch (HttpOperationException operationException)
            {
                // Same mapping as GetProfileAsync, with 404 and 400 both reported as
                // EntityNotFoundException.
                switch (operationException.Response.StatusCode)
                {
                    case HttpStatusCode.Unauthorized:
                        throw new UnauthorizedUserException(
                            $"user is not authorized. status code: {operationException.Response.StatusCode} content: {operationException.Response.Content}",
                            operationException);
                    case HttpStatusCode.NotFound:
                    case HttpStatusCode.BadRequest:
                        throw new EntityNotFoundException(
                            $"user was not found. status code: {operationException.Response.StatusCode} content: {operationException.Response.Content}",
                            operationException);
                    default:
                        throw new PresentApiException(
                            $"request failed. status code: {operationException.Response.StatusCode} content: {operationException.Response.Content}",
                            operationException);
                }
            }
        }

        /// <summary>
        /// POSTs the request to the user base address itself, not a sub-path, and returns the
        /// response body. Failures map to the same three exception types as the other calls.
        /// </summary>
        private async Task<ProvisionUserResponse> EnsureUserIsProvisionedInternalAsync(ProvisionUserRequest request)
        {
            try
            {
                var result = await _httpClient
                                   .ExecuteRequestAsync<ProvisionUserResponse>(
                                       _userApiBaseUrl,
                                       HttpMethod.Post,
                                       request,
                                       _accessTokenProvider)
                                   .ConfigureAwait(false);
                return result.Body;
            }
            catch (HttpOperationException operationException)
            {
                switch (operationException.Response.StatusCode)
                {
                    case HttpStatusCode.Unauthorized:
                        throw new UnauthorizedUserException(
                            $"user is not authorized. status code: {operationException.Response.StatusCode} content: {operationException.Response.Content}",
                            operationException);
                    case HttpStatusCode.NotFound:
                    case HttpStatusCode.BadRequest:
                        throw new EntityNotFoundException(
                            $"user was not found. status code: {operationException.Response.StatusCode} content: {operationException.Response.Content}",
                            operationException);
                    default:
                        throw new PresentApiException(
                            $"request failed. status code: {operationException.Response.StatusCode} content: {operationException.Response.Content}",
                            operationException);
                }
            }
        }
    }
}
