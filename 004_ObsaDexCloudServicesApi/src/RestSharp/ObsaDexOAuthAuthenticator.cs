/*
 * RestSharp authenticator that adds a bearer header from a token fixed at construction, which is
 * never refreshed.
 */
using System.Linq;
using RestSharp;
using RestSharp.Authenticators;
using ObsaDex.CloudServices.Api.OAuth;

namespace ObsaDex.CloudServices.Api.RestSharp
{
    public class ObsaDexOAuthAuthenticator : IAuthenticator
    {
        private readonly ObsaDexAccessToken _accessToken;

        public ObsaDexOAuthAuthenticator(ObsaDexAccessToken accessToken)
        {
            _accessToken = accessToken;
        }

        /// <summary>
        /// A null token makes this a no-op. A parameter already named `Authorization` (compared
        /// case-insensitively) is left in place rather than duplicated.
        /// </summary>
        public void Authenticate(IRestClient client, IRestRequest request)
        {
            if (_accessToken == null)
            {
                return;
            }

            var hasAuthParameter = request.Parameters.Any(p =>
                !string.IsNullOrWhiteSpace(p.Name) && p.Name.Equals("Authorization", System.StringComparison.OrdinalIgnoreCase));

            if (!hasAuthParameter)
            {
                request.AddHeader("Authorization", "Bearer " + _accessToken.AccessToken);
            }
        }
    }
}
