/*
 * Contract for a browser dialog that is given a listener through Init and that loads URLs, shows
 * and closes.
 */
namespace VideoReview
{
    public interface IWebBrowserDialogDisplayer
    {
        void Init(IVideoReviewWebListener webListener);
        void ShowDialog();
        void CloseDialog();
        void LoadUrl(string url);
    }
}
