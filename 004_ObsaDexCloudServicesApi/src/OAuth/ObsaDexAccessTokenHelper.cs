/*
 * Turns the token server's JSON answer into an ObsaDexAccessToken. It fails with
 * UnexpectedServerResponseException when the body is not a JSON object or holds no access token.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ObsaDex.CloudServices.Api.OAuth
{
    public static class ObsaDexAccessTokenHelper
    {
        /// <summary>
        /// Reads the token server's answer: access_token, refresh_token, expires_in (seconds from
        /// now) and user_id, the user the token was issued to.
        /// </summary>
        public static ObsaDexAccessToken ConvertFromStsTokenResponseBody(string responseBody)
        {
            JObject body;
            try
            {
                // A null body is parsed as empty text, which fails in the same way as any other
                // non-JSON body.
                body = JObject.Parse(responseBody ?? string.Empty);
            }
            catch (JsonReaderException exception)
            {
                throw new UnexpectedServerResponseException("The token response is not a JSON object: " + responseBody, exception);
            }

            var accessToken = (string)body["access_token"];
            if (string.IsNullOrEmpty(accessToken))
            {
                throw new UnexpectedServerResponseException("The token response holds no access_token: " + responseBody);
            }

            // Expiry is counted from the moment of parsing: expires_in 3600 gives now plus one
            // hour. A missing expires_in gives now, so the token already counts as expired.
            return new ObsaDexAccessToken
            {
                AccessToken = accessToken,
                RefreshToken = (string)body["refresh_token"],
                ObsadexId = (string)body["user_id"],
                ExpiresAtUtc = DateTime.UtcNow.AddSeconds((double?)body["expires_in"] ?? 0)
            };
        }
    }
}
