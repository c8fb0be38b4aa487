using System.Threading.Tasks;

namespace ObsaDex.CloudServices.Api.OAuth
{
    /// <summary>
    /// Hands out a current access token for the API calls, fetching or refreshing it as needed.
    /// </summary>
    public interface IOauth2AccessTokenProvider
    {
        string ClientId { get; }
        Task<ObsaDexAccessToken> GetAccessTokenAsync();
    }
}
