using System.Collections.Generic;

namespace ObsaDex.CloudServices.Api.OAuth
{
    /// <summary>
    /// The client's credentials and the token server (STS) it asks for tokens.
    /// </summary>
    public class AccessTokenRequestConfig
    {
        public AccessTokenRequestConfig(string clientId, string clientSecret, string stsBaseUrl)
        {
            ClientId = clientId;
            ClientSecret = clientSecret;
            StsBaseUrl = stsBaseUrl;
        }

        public string ClientId { get; }

        public string ClientSecret { get; }

        public string StsBaseUrl { get; }

        public IEnumerable<string> Scopes { get; set; }
    }
}
