/*
 * Creates RestSharp clients with a library User-Agent and registers the Newtonsoft-based
 * deserializer for JSON responses.
 */
using RestSharp;
using System;

namespace ObsaDex.CloudServices.Api.RestSharp
{
    public static class RestClientFactory
    {
        public static IRestClient Create(string baseUri)
        {
            return Create(new Uri(baseUri));
        }

        public static IRestClient Create(Uri baseUri)
        {
            var restClient = new RestClient(baseUri);

            restClient.PopulateUserAgent();

            var jsonDeserializer = new NewtonSoftJsonDeserializer();
            // One deserializer instance serves all three JSON media types; each factory call hands
            // back the same object.
            restClient.AddHandler("application/json", () => jsonDeserializer);
            restClient.AddHandler("text/json", () => jsonDeserializer);
            restClient.AddHandler("text/x-json", () => jsonDeserializer);

            return restClient;
        }
    }
}
