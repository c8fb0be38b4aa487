/*
 * Reads RestSharp response content and formats error text for failed API calls, using the
 * service's `message` field when it can be parsed.
 */
using Newtonsoft.Json;
using RestSharp;
using RestSharp.Deserializers;
using System.IO;

namespace ObsaDex.CloudServices.Api.RestSharp
{
    public static class RestResponseExtensions
    {
        public static string Content(this IRestResponse response)
        {
            // Null content becomes an empty string so callers can read or parse it without null
            // checks.
            return response.Content ?? string.Empty;
        }

        public static string ToErrorString(this IRestResponse response)
        {
            return GetErrorString(response);
        }

        /// <summary>
        /// Empty content yields no JSON token, so this returns null rather than throwing.
        /// </summary>
        private static T Deserialize<T>(IRestResponse response) where T : new()
        {
            using (var reader = new StringReader(Content(response)))
            using (var textReader = new JsonTextReader(reader))
            {
                var newtonSoftJsonDeserializer = new JsonSerializer();
                return newtonSoftJsonDeserializer.Deserialize<T>(textReader);
            }
        }

        /// <summary>
        /// When parsing works, this returns the service message plus status. When parsing fails or
        /// yields null, the fallback includes the raw content instead, e.g. a 500 with body `oops`.
        /// </summary>
        public static string GetErrorString(IRestResponse response)
        {
            try
            {
                var deserialize = Deserialize<ApiErrorResponse>(response);
                if (deserialize != null)
                {
                    return $"API failure occurred. errorMesage: {deserialize.Message} statusCode: {response.StatusCode} statusDescription: {response.StatusDescription}";
                }
            }
            catch (JsonException) //Keep going and just dump everything out since we couldn't parse the response
            {
            }

            return $"API failure occurred. apiCallStatus: {response.StatusCode} and status description: {response.StatusDescription}. statusDescription: {response.StatusDescription} content of response: {Content(response)}";
        }
    }
}
