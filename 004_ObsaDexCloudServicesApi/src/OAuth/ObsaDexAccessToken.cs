using System;

namespace ObsaDex.CloudServices.Api.OAuth
{
    /// <summary>
    /// A token pair from the token server, with the user it was issued to and when it expires.
    /// A token whose expiry is not known (ExpiresAtUtc left unset) counts as expired.
    /// </summary>
    public class ObsaDexAccessToken
    {
        public string AccessToken { get; set; }

        public string RefreshToken { get; set; }

        public string ObsadexId { get; set; }

        public DateTime ExpiresAtUtc { get; set; }

        public bool WillBeExpiredIn(TimeSpan timeSpan)
        {
            return DateTime.UtcNow + timeSpan >= ExpiresAtUtc;
        }
    }
}
