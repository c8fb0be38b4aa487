/*
 * Adds authenticated execution and User-Agent setup to RestSharp clients. Both execute methods
 * stamp the User-Agent with the provider's client id and get a token from the provider, which may
 * fetch or refresh it. They add a bearer header only when the request has no `Authorization`
 * parameter yet, then run the request asynchronously.
 */
using System;
using System.Linq;
using System.Reflection;
using ObsaDex.CloudServices.Api.OAuth;

namespace ObsaDex.CloudServices.Api.RestSharp
{
    using System.Threading.Tasks;
    using global::RestSharp;

    public static class RestClientExtensions
    {
        /// <summary>
        /// A null provider sends the request with no token and leaves the client's User-Agent
        /// unchanged.
        /// </summary>
        public static async Task<IRestResponse> AuthenticateAndExecuteTaskAsync(this global::RestSharp.IRestClient client, IRestRequest request, IOauth2AccessTokenProvider accessTokenProvider)
        {
            ObsaDexAccessToken accessToken = null;
            if (accessTokenProvider != null)
            {
                client.PopulateUserAgent(accessTokenProvider);
                accessToken = await accessTokenProvider.GetAccessTokenAsync().ConfigureAwait(continueOnCapturedContext: false);
            }

            // The caller's own `Authorization` parameter wins; the match is by name and ignores
            // case, so `authorization` also counts.
            var hasAuthParameter = request.Parameters.Any(p => !string.IsNullOrWhiteSpace(p.Name) && p.Name.Equals("Authorization", StringComparison.OrdinalIgnoreCase));
            if (accessToken != null && !hasAuthParameter)
            {
                request.AddHeader("Authorization", ("Bearer " + accessToken.AccessToken));
            }

            return await client.ExecuteTaskAsync(request).ConfigureAwait(continueOnCapturedContext: false);
        }

        /// <summary>
        /// Same flow as the untyped overload, but the response body is deserialized into `T` by the
        /// handlers registered on the client.
        /// </summary>
        public static async Task<IRestResponse<T>> AuthenticateAndExecuteTaskAsync<T>(this global::RestSharp.IRestClient client, IRestRequest request, IOauth2AccessTokenProvider accessTokenProvider) where T : new()
        {
            ObsaDexAccessToken accessToken = null;
            if (accessTokenProvider != null)
            {
                client.PopulateUserAgent(accessTokenProvider);
                accessToken = await accessTokenProvider.GetAccessTokenAsync().ConfigureAwait(continueOnCapturedContext: false);
            }

            var hasAuthParameter = request.Parameters.Any(p => !string.IsNullOrWhiteSpace(p.Name) && p.Name.Equals("Authorization", StringComparison.OrdinalIgnoreCase));
            if (accessToken != null && !hasAuthParameter)
            {
                request.AddHeader("Authorization", ("Bearer " + accessToken.AccessToken));
            }

            return await client.ExecuteTaskAsync<T>(request).ConfigureAwait(continueOnCapturedContext: false);
        }

        /// <summary>
        /// The User-Agent is only set on a concrete `RestClient`, since the interface exposes no
        /// such property. Other implementations are silently left unchanged.
        /// </summary>
        public static void PopulateUserAgent(this global::RestSharp.IRestClient restClient)
        {
            var assembly = typeof(RestClientExtensions).GetTypeInfo().Assembly;
            var mainRestClient = restClient as RestClient;
            if (mainRestClient != null)
            {
                mainRestClient.UserAgent = $"{assembly.GetTitle()} ({assembly.GetVersion()}) - unauthenticated";
            }
        }
        /// <summary>
        /// Produces text like `Title (Version) - clientId`; a null provider gives the suffix
        /// `unauthenticated`.
        /// </summary>
        public static void PopulateUserAgent(this global::RestSharp.IRestClient restClient, IOauth2AccessTokenProvider tokenProvider)
        {
            var clientId = tokenProvider == null
                ? "unauthenticated"
                : tokenProvider.ClientId;

            var assembly = typeof(RestClientExtensions).GetTypeInfo().Assembly;
            var mainRestClient = restClient as RestClient;
            if (mainRestClient != null)
            {
                mainRestClient.UserAgent = $"{assembly.GetTitle()} ({assembly.GetVersion()}) - {clientId}";
            }
        }
    }
}
