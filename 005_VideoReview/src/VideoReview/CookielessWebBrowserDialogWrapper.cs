/*
 * Decorates another browser dialog displayer so that cookie persistence is suppressed before the
 * dialog opens and the browser session is ended after it closes. Both steps are injected actions,
 * and the internal constructor wires them to WinInetHelper.
 */
using System;

namespace VideoReview
{
    public class CookielessWebBrowserDialogWrapper : IWebBrowserDialogDisplayer
    {
        private readonly IWebBrowserDialogDisplayer _webBrowserDialogDisplayer;

        private readonly Action _suppressCookies;
        private readonly Action _endBrowserSession;

        internal CookielessWebBrowserDialogWrapper(IWebBrowserDialogDisplayer webBrowserDialogDisplayer)
          : this(
            webBrowserDialogDisplayer,
            () => WinInetHelper.SuppressCookiePersistence(),
            () => WinInetHelper.EndBrowserSession())
        {
        }

        /// <summary>
        /// Accepts any pair of actions, so the cookie steps can be replaced without touching the
        /// wrapped displayer.
        /// </summary>
        public CookielessWebBrowserDialogWrapper(IWebBrowserDialogDisplayer webBrowserDialogDisplayer
                                                 , Action suppressCookies
                                                 , Action endBrowserSession)
        {
            _webBrowserDialogDisplayer = webBrowserDialogDisplayer;
            _suppressCookies = suppressCookies;
            _endBrowserSession = endBrowserSession;
        }

        public void Init(IVideoReviewWebListener webListener)
        {
            _webBrowserDialogDisplayer.Init(webListener);
        }

        public void ShowDialog()
        {
            // Runs before ShowDialog so suppression is already in place when the dialog opens.
            _suppressCookies();
            _webBrowserDialogDisplayer.ShowDialog();
        }

        public void CloseDialog()
        {
            _webBrowserDialogDisplayer.CloseDialog();
            // Ends the session only after the inner dialog has closed.
            _endBrowserSession();
        }

        public void LoadUrl(string url)
        {
            _webBrowserDialogDisplayer.LoadUrl(url);
        }
    }
}
