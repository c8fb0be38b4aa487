using System.Collections.Generic;
using System.Linq;

namespace ObsaDex.CloudServices.Api.OAuth
{
    /// <summary>
    /// The form posted to the token endpoint (RFC 6749, section 6 for a refresh).
    /// </summary>
    public class TokenRequest
    {
        public string RefreshToken { get; set; }

        public string ClientId { get; set; }

        public string ClientSecret { get; set; }

        public string GrantType { get; set; }

        public IEnumerable<string> Scopes { get; set; }

        /// <summary>
        /// Unset fields are left out; the scopes go as one space-separated "scope" field.
        /// </summary>
        public IEnumerable<KeyValuePair<string, string>> ToFormData()
        {
            var fields = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("grant_type", GrantType),
                new KeyValuePair<string, string>("refresh_token", RefreshToken),
                new KeyValuePair<string, string>("client_id", ClientId),
                new KeyValuePair<string, string>("client_secret", ClientSecret),
                new KeyValuePair<string, string>("scope", Scopes == null ? null : string.Join(" ", Scopes))
            };
            return fields.Where(f => !string.IsNullOrEmpty(f.Value)).ToList();
        }
    }
}
