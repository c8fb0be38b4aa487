/*
 * Fetches the instance information record with a GET to api/v1/instanceinformation, sent without
 * any access-token provider. Any HttpOperationException, whatever its status, is rethrown as
 * PresentApiException with the status and content in its message.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.Rest;
using ObsaDex.CloudServices.Api.SystemExtensions;

namespace ObsaDex.CloudServices.Api.Apis.Presentation
{
    public class InstanceInformationApi : IInstanceInformationApi
    {
        private readonly HttpClient _httpClient;
        private readonly Uri _apiBaseUrl;


        public InstanceInformationApi(ApiConfig config, HttpClient httpClient)
        {
            _httpClient = httpClient;
            // No trailing slash is needed because this URI is requested directly and nothing is
            // resolved against it.
            _apiBaseUrl = new Uri(new Uri(config.BaseUrl), "api/v1/instanceinformation");
        }

        public async Task<InstanceInformation> GetInstanceInformationAsync()
        {
            try
            {
                var httpOperationResponse = await _httpClient.ExecuteRequestAsync<InstanceInformation>(_apiBaseUrl, HttpMethod.Get).ConfigureAwait(false);
                return httpOperationResponse.Body;
            }
            catch (HttpOperationException ex)
            {
                throw new PresentApiException($"request failed. status code: {ex.Response.StatusCode} content: {ex.Response.Content}", ex);
            }
        }
    }
}
