using System.Net.Http;
using System.Threading.Tasks;

namespace ObsaDex.CloudServices.Api.OAuth
{
    /// <summary>
    /// Starts from a token pair that the caller already holds (e.g. from the sign-in) and refreshes
    /// it through the token server when it is due.
    /// </summary>
    public class ExistingTokenPairAccessTokenProvider : AbstractTokenProvider
    {
        private readonly ObsaDexAccessToken _existingAccessToken;

        public ExistingTokenPairAccessTokenProvider(AccessTokenRequestConfig config, HttpClient httpClient, ObsaDexAccessToken existingAccessToken)
            : base(config, httpClient)
        {
            _existingAccessToken = existingAccessToken;
            _obsaDexAccessToken = existingAccessToken;
        }

        /// <summary>
        /// The first token is the given pair; it is only asked for while no token is cached.
        /// </summary>
        protected override Task<ObsaDexAccessToken> GetObsaDexAccessTokenAsync()
        {
            return Task.FromResult(_existingAccessToken);
        }
    }
}
