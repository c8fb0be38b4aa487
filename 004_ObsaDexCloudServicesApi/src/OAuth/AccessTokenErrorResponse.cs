using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

namespace ObsaDex.CloudServices.Api.OAuth
{
    /// <summary>
    /// An OAuth 2 error body (RFC 6749, section 5.2): "error" names the error, and
    /// "error_description" may name the detail, both in snake case (e.g. "invalid_request",
    /// "invalid_credentials").
    /// </summary>
    public class AccessTokenErrorResponse
    {
        [JsonConverter(typeof(StringEnumConverter))]
        public AccessTokenError Error { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public AccessTokenErrorDetail ErrorDetail { get; set; }

        /// <summary>
        /// A body that is no JSON object, or has no "error", gives Error None. An error or detail
        /// this client does not know gives Unknown.
        /// </summary>
        public static AccessTokenErrorResponse Parse(string responseBody)
        {
            var result = new AccessTokenErrorResponse();
            JObject body;
            try
            {
                body = JObject.Parse(responseBody ?? string.Empty);
            }
            catch (JsonReaderException)
            {
                return result;
            }

            var error = (string)body["error"];
            if (string.IsNullOrEmpty(error))
            {
                return result;
            }

            result.Error = ParseName(error, AccessTokenError.Unknown);
            result.ErrorDetail = ParseName((string)body["error_description"], AccessTokenErrorDetail.Unknown);
            return result;
        }

        private static T ParseName<T>(string snakeCaseName, T unknown) where T : struct
        {
            return Enum.TryParse((snakeCaseName ?? string.Empty).Replace("_", string.Empty), true, out T value)
                ? value
                : unknown;
        }
    }

    public enum AccessTokenError
    {
        None,
        InvalidRequest,
        InvalidClient,
        InvalidGrant,
        UnauthorizedClient,
        UnsupportedGrantType,
        Unknown
    }

    public enum AccessTokenErrorDetail
    {
        Unknown,
        InvalidCredentials,
        UserUsesGoogleCredentials,
        UserUsesTwitterCredentials,
        InvalidScope
    }
}
