/*
 * Contract for launching a given URI string in a browser.
 */
namespace VideoReview
{
    public interface IBrowserService
    {
        void Launch(string uri);
    }
}
