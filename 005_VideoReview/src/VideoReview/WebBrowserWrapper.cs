/*
 * Wraps a WPF WebBrowser so callers can check whether a document is there and call page script
 * functions by name.
 */
using System.Windows.Controls;

namespace VideoReview
{
    public class WebBrowserWrapper : IWebBrowserWrapper
    {
        private readonly WebBrowser _browser;

        public WebBrowserWrapper(WebBrowser browser)
        {
            _browser = browser;
        }

        public bool IsLoaded()
        {
            return _browser.Document != null;
        }

        public object InvokeScript(string scriptName, params object[] args)
        {
            return _browser.InvokeScript(scriptName, args);
        }
    }
}
