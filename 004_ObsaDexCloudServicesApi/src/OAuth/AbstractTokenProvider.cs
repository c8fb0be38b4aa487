/*
 * Gets, caches and refreshes an OAuth access token from the STS token endpoint, and leaves getting
 * the first token to subclasses. `GetAccessTokenAsync` is the entry point. It calls the subclass's
 * `GetObsaDexAccessTokenAsync` when nothing is cached and `RefreshAccessTokenAsync` when the
 * cached token is close to expiry. It stores whatever comes back in `_obsaDexAccessToken`. A
 * refresh posts form data to the token URL through the `HttpClient` extensions.
 * `HandleErrorsFromResponse` then turns any error payload into a typed exception before the body
 * is converted into a token.
 */
using Microsoft.Rest;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using ObsaDex.CloudServices.Api.SystemExtensions;

namespace ObsaDex.CloudServices.Api.OAuth
{
    public abstract class AbstractTokenProvider : IOauth2AccessTokenProvider
    {
        protected string _clientId;

        protected string _clientSecret;

        protected Uri _stsBaseUrl;

        protected Uri _accessTokenUrl;

        protected IEnumerable<string> _scopes;

        protected ObsaDexAccessToken _obsaDexAccessToken;

        private HttpClient _httpClient;

        /// <summary>
        /// Replacing the client after construction requires a non-null value; the constructor's own
        /// assignment does not go through this check.
        /// </summary>
        public HttpClient HttpClient
        {
            get
            {
                return _httpClient;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value));
                }
                _httpClient = value;
            }
        }

        public string ClientId => _clientId;

        /// <summary>
        /// A field initializer, so it already holds its value when the constructor combines it with
        /// the STS base URL below.
        /// </summary>
        protected string _accessTokenPath = OAuthConstants.OAuthVersionPath + "Token";

        /// <summary>
        /// Passed as the request timeout; after 5 seconds by default the request's cancellation
        /// token fires and the call fails.
        /// </summary>
        public TimeSpan Timeout { get; set; } = TimeSpan.FromSeconds(5);

        protected AbstractTokenProvider(AccessTokenRequestConfig config, HttpClient httpClient)
        {
            _clientId = config.ClientId;
            _clientSecret = config.ClientSecret;
            _stsBaseUrl = new Uri(config.StsBaseUrl);
            // Resolved by standard relative-URI rules, so the path is appended only if the base
            // URL ends with a slash; otherwise the base's last segment is replaced.
            _accessTokenUrl = new Uri(_stsBaseUrl, _accessTokenPath);
            _scopes = config.Scopes;
            _httpClient = httpClient;
        }

        /// <summary>
        /// Requests a new access token with an existing refresh token.
        /// </summary>
        public async Task<ObsaDexAccessToken> RefreshAccessTokenAsync()
        {
            // With no cached token there is no refresh token to send, so null is returned without
            // a request.
            if (_obsaDexAccessToken == null)
            {
                return null;
            }

            var tokenRequest = new TokenRequest
            {
                RefreshToken = _obsaDexAccessToken.RefreshToken,
                ClientId = _clientId,
                ClientSecret = _clientSecret,
                GrantType = "refresh_token",
                Scopes = _scopes
            };

            try
            {
                // The using block disposes the request and response once the body string has been
                // read and converted.
                using (var response = await HttpClient.ExecuteFormDataRequestAsync(_accessTokenUrl, tokenRequest.ToFormData(), timeout: Timeout).ConfigureAwait(false))
                {
                    // The body is checked for an OAuth error payload even on a success status,
                    // because the STS can report errors that way.
                    HandleErrorsFromResponse(response);
                    return ObsaDexAccessTokenHelper.ConvertFromStsTokenResponseBody(response.Body);
                }
            }
            catch (HttpOperationException httpOperationException)
            {
                // A non-success status reaches here from the HTTP extension, and the response text
                // is carried into the new exception.
                throw new UnexpectedServerResponseException(httpOperationException.Response.Content, httpOperationException);
            }

        }

        /// <summary>
        /// Uses the cache on a hit, fetches on a miss, and refreshes when expiry is under 30
        /// seconds away. For example, a token with 20 seconds left is refreshed, while one with 60
        /// seconds left is returned as is. If fetching or refreshing throws, the cache keeps its
        /// previous value.
        /// </summary>
        public async Task<ObsaDexAccessToken> GetAccessTokenAsync()
        {

            if (_obsaDexAccessToken == null)
            {
                var newAccessToken = await GetObsaDexAccessTokenAsync().ConfigureAwait(false);
                _obsaDexAccessToken = newAccessToken;
                return newAccessToken;
            }
            else if (_obsaDexAccessToken.WillBeExpiredIn(TimeSpan.FromSeconds(30)))
            {
                var refreshedAccessToken = await RefreshAccessTokenAsync().ConfigureAwait(false);
                _obsaDexAccessToken = refreshedAccessToken;
                return refreshedAccessToken;
            }
            else
            {
                return _obsaDexAccessToken;
            }

        }
        /// <summary>
        /// Implemented by subclasses to get the first token for their own grant type; the result
        /// becomes the cached token.
        /// </summary>
        protected abstract Task<ObsaDexAccessToken> GetObsaDexAccessTokenAsync();

        /// <summary>
        /// Maps the parsed error code to an exception: `None` returns, `InvalidRequest` branches on
        /// the detail, `InvalidClient` and `InvalidGrant` map directly, and any other code falls
        /// through to the final throw. `userIdentifier` appears only in the authentication-failure
        /// message.
        /// </summary>
        protected static void HandleErrorsFromResponse(HttpOperationResponse<string> response, string userIdentifier = null)
        {
            var errorResponse = AccessTokenErrorResponse.Parse(response.Body);

            if (errorResponse.Error == AccessTokenError.None)
            {
                // All good -- no errors
                return;
            }
            else if (errorResponse.Error == AccessTokenError.InvalidRequest)
            {
                switch (errorResponse.ErrorDetail)
                {
                    case AccessTokenErrorDetail.InvalidCredentials:
                    case AccessTokenErrorDetail.UserUsesGoogleCredentials:
                    case AccessTokenErrorDetail.UserUsesTwitterCredentials:
                        throw new AuthenticationFailedException("Authentication failed for user. User identifier: '" + userIdentifier + "'. Response: " + JsonConvert.SerializeObject(errorResponse));
                    case AccessTokenErrorDetail.InvalidScope:
                        throw new InvalidScopeException("Requested scope was incorrect. Response: " + JsonConvert.SerializeObject(errorResponse));
                    default:
                        throw new UnexpectedServerResponseException(
                            "Something unexpected went wrong with Access Token request. Response: " + JsonConvert.SerializeObject(errorResponse) +
                            " Response content: " + response.Body);
                }
            }
            else if (errorResponse.Error == AccessTokenError.InvalidClient)
            {
                throw new InvalidClientException("Client id or secret was invalid. Response: " + JsonConvert.SerializeObject(errorResponse));
            }
            else if (errorResponse.Error == AccessTokenError.InvalidGrant)
            {
                throw new InvalidGrantException("Requested scope was invalid. Response: " + JsonConvert.SerializeObject(errorResponse));
            }

            throw new UnexpectedServerResponseException(
                "Something unexpected went wrong with Access Token request. Response content: " + response.Body);
        }
    }
}
