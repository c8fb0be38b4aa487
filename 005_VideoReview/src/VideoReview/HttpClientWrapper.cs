/*
 * Sends a JSON body with a bearer token in one blocking POST. Returns the response body only when
 * the status is 201 Created, and an empty string otherwise.
 */
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;

namespace VideoReview
{
    public class HttpClientWrapper : IHttpService
    {
        public string Post(string accessToken,
                           string requestUri,
                           string request)
        {
            HttpResponseMessage httpResponse;
            using (var httpClient = new HttpClient())
            {
                httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", accessToken);
                // Blocking on .Result makes the caller wait for the whole round trip. A new
                // HttpClient is created and disposed for each call.
                httpResponse = httpClient.PostAsync(requestUri, new StringContent(request.ToString(), Encoding.UTF8, "application/json")).Result;
            }

            var location = string.Empty;
            if (httpResponse.StatusCode == HttpStatusCode.Created)
            {
                location = httpResponse.Content.ReadAsStringAsync().Result;
            }

            return location;
        }
    }
}
