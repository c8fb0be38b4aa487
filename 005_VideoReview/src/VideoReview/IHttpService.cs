/*
 * Contract for posting a string request with an access token, returning the response as a string.
 */
namespace VideoReview
{
    public interface IHttpService
    {
        string Post(string accessToken, string requestUri, string request);
    }
}
