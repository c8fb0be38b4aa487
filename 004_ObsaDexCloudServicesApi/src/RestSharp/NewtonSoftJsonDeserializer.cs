using Newtonsoft.Json;
using RestSharp.Deserializers;

namespace ObsaDex.CloudServices.Api.RestSharp
{
    /// <summary>
    /// JSON handler for RestSharp that uses Newtonsoft instead of RestSharp's own parser.
    /// </summary>
    public class NewtonSoftJsonDeserializer : IDeserializer
    {
        /// <summary>
        /// Not Used, but required by interface
        /// </summary>
        public string RootElement { get; set; }

        /// <summary>
        /// Not Used, but required by interface
        /// </summary>
        public string Namespace { get; set; }

        /// <summary>
        /// Not Used, but required by interface
        /// </summary>
        public string DateFormat { get; set; }

        public T Deserialize<T>(global::RestSharp.IRestResponse response)
        {
            try
            {
                // An absent body is read as an empty string.
                return JsonConvert.DeserializeObject<T>(RestResponseExtensions.Content(response));
            }
            catch (JsonSerializationException) //Getting weird Json back on errors
            {
                // On a JsonSerializationException the caller gets default(T) instead of an error.
                // Other JsonException types, such as reader errors, still propagate.
                return default(T);
            }
        }
    }
}
