using ObsaDex.ExtensibilityFramework;
using ObsaDex.ExtensibilityFramework.Plugins;

namespace VideoReview
{
    /// <summary>
    /// The prepare step: shows the review site's share page in the web browser dialog and keeps
    /// what the page answers. Closing the dialog any other way than sharing counts as cancelled.
    /// </summary>
    public class VideoReviewPreparer : IVideoReviewWebListener
    {
        private readonly IWebBrowserDialogDisplayer _webBrowserDialogDisplayer;
        private readonly ISignInContext<OAuthAuthenticationInfo> _signInContext;
        private readonly IPluginContext _pluginContext;

        public VideoReviewPreparer(IWebBrowserDialogDisplayer webBrowserDialogDisplayer, ISignInContext<OAuthAuthenticationInfo> signInContext, IPluginContext pluginContext)
        {
            _webBrowserDialogDisplayer = webBrowserDialogDisplayer;
            _signInContext = signInContext;
            _pluginContext = pluginContext;
        }

        public string VideoReviewShareData { get; private set; }

        public VideoReviewPreparationStatus VideoReviewPreparationStatus { get; private set; } = VideoReviewPreparationStatus.Canceled;

        /// <summary>
        /// Shows the share options when the user is signed in, else the page that asks them to
        /// sign in; returns when the dialog closes.
        /// </summary>
        public void Prepare()
        {
            VideoReviewPreparationStatus = VideoReviewPreparationStatus.Canceled;
            VideoReviewShareData = null;
            _webBrowserDialogDisplayer.Init(this);
            var signedIn = !string.IsNullOrEmpty(_signInContext.GetAuthenticationInfo()?.AccessToken);
            _webBrowserDialogDisplayer.LoadUrl(PageUrl(signedIn ? VideoReviewRedirects.ShareOptions : VideoReviewRedirects.PreSignIn));
            _webBrowserDialogDisplayer.ShowDialog();
        }

        public void VideoReviewSignin()
        {
            _webBrowserDialogDisplayer.LoadUrl(PageUrl(VideoReviewRedirects.ShareOptions));
        }

        public void VideoReviewCancel()
        {
            VideoReviewPreparationStatus = VideoReviewPreparationStatus.Canceled;
            _webBrowserDialogDisplayer.CloseDialog();
        }

        public void VideoReviewShared(string json)
        {
            VideoReviewShareData = json;
            VideoReviewPreparationStatus = VideoReviewPreparationStatus.Successful;
            _webBrowserDialogDisplayer.CloseDialog();
        }

        private string PageUrl(string redirect)
        {
            return VideoReviewApiAddress.GetBaseAddress(ObsaDex.WPF.Server.FromString(_pluginContext.GetServerEnvironment()))
                   + VideoReviewApiAddress.ReviewUri + redirect;
        }
    }
}
