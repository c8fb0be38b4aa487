using System;
using System.Windows;
using System.Windows.Controls;
using ObsaDex.ExtensibilityFramework.Plugins;

namespace VideoReview
{
    /// <summary>
    /// Shows the review site's pages in a modal WPF window with a web browser whose page script
    /// reaches the listener through window.external. Created off the UI thread, so the window
    /// itself is only made in ShowDialog, which runs on the dispatcher.
    /// </summary>
    public class WebBrowserDialogWrapper : IWebBrowserDialogDisplayer
    {
        private readonly IPluginContext _pluginContext;
        private IVideoReviewWebListener _webListener;
        private Window _window;
        private WebBrowser _browser;
        private string _url;

        public WebBrowserDialogWrapper(IPluginContext pluginContext)
        {
            _pluginContext = pluginContext;
        }

        public void Init(IVideoReviewWebListener webListener)
        {
            _webListener = webListener;
        }

        public void LoadUrl(string url)
        {
            _url = url;
            _browser?.Navigate(url);
        }

        public void ShowDialog()
        {
            _browser = new WebBrowser { ObjectForScripting = new VideoReviewObjectForScripting(_webListener) };
            _browser.SetValue(WebBrowserSuppressScrollBarsBehavior.HideScrollBarsProperty, true);
            _browser.Navigated += BrowserNavigated;
            _window = new Window
            {
                Title = "Video Review",
                Width = 800,
                Height = 600,
                ResizeMode = ResizeMode.NoResize,
                WindowStartupLocation = WindowStartupLocation.CenterScreen,
                Content = _browser
            };
            if (_url != null)
            {
                _browser.Navigate(_url);
            }
            _window.ShowDialog();
            _window = null;
            _browser.Dispose();
            _browser = null;
        }

        public void CloseDialog()
        {
            _window?.Close();
        }

        /// <summary>
        /// Once a page is there: no script error boxes, and a new window for a page outside the
        /// review site opens in the default browser instead.
        /// </summary>
        private void BrowserNavigated(object sender, System.Windows.Navigation.NavigationEventArgs e)
        {
            var nativeBrowser = WebBrowserNativeMethods.GetWebBrowser2Interface(_browser);
            if (nativeBrowser == null)
            {
                return;
            }
            nativeBrowser.Silent = true;
            _browser.Navigated -= BrowserNavigated;
            WebBrowserNativeMethods.GetDWebBrowserEvents_Event(_browser).NewWindow += BrowserNewWindow;
        }

        private void BrowserNewWindow(string url, int flags, string targetFrameName, ref object postData, string headers, ref bool processed)
        {
            processed = true;
            var reviewSite = VideoReviewApiAddress.GetBaseAddress(ObsaDex.WPF.Server.FromString(_pluginContext.GetServerEnvironment()));
            if (url.StartsWith(reviewSite, StringComparison.OrdinalIgnoreCase))
            {
                _browser.Navigate(url);
            }
            else
            {
                new ProcessWrapper().Launch(url);
            }
        }
    }
}
