using System;

namespace VideoReview
{
    /// <summary>
    /// Hides scroll bars by running script in the loaded page; does nothing if no document is
    /// loaded.
    /// </summary>
    public class WebBrowserSuppressScrollBarsBehaviorLogic
    {
        public WebBrowserSuppressScrollBarsBehaviorLogic(IWebBrowserWrapper webBrowserWrapper)
        {
            _webBrowserWrapper = webBrowserWrapper;
        }

        public void HideScrollBars()
        {
            if (_webBrowserWrapper.IsLoaded())
            {
                try
                {
                    // setting scroll='no' prevents the the scroll bars from appearing.
                    // Use of the _webBrowserWrapper is a test double wrapper for the Windows Forms webBrowser.
                    _webBrowserWrapper.InvokeScript("execScript",
                        "if ( document != null && document.body != null ) { document.body.scroll = 'no' }",
                        "JavaScript");
                    // setting overflow = hidden results in the vertical scroll bar not appearing and the horizontal scroll bar hiding itself when the html content height fits.
                    // This also results in the single line text boxes not appearing.
                    _webBrowserWrapper.InvokeScript("execScript",
                        "if ( document != null && document.body != null ) { document.body.style.overflow = 'hidden' }",
                        "JavaScript");
                    // Also clears overflow on the root element, since body-level settings alone
                    // may not remove the outer scroll bar.
                    _webBrowserWrapper.InvokeScript("execScript",
                        "if ( document != null ) { document.documentElement.style.overflow = 'hidden' }",
                        "JavaScript");
                }
                catch (Exception)
                {
                }
            }
        }

        #region Private

        private IWebBrowserWrapper _webBrowserWrapper;

        #endregion Private
    }
}
