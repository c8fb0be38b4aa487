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
        public ExistingTokenPairAccessTokenProvider(AccessTokenRequestConfig config, HttpClient httpClient, ObsaDexAccessToken existingAccessToken)
            : base(config, httpClient)
        {
            _obsaDexAccessToken = existingAccessToken;
        }

        /// <summary>
        /// The given pair seeds the cache, so this is only asked for when no pair was given; the
        /// answer is then no token.
        /// </summary>
        protected override Task<ObsaDexAccessToken> GetObsaDexAccessTokenAsync()
        {
            return Task.FromResult<ObsaDexAccessToken>(null);
        }
    }
}
