using System.Windows;
using System.Windows.Controls;

namespace VideoReview
{

    public class WebBrowserSuppressScrollBarsBehavior
    {
        #region DependencyProperties

        /// <summary>
        /// The static readonly DependencyProperty for the WebBrowserHelper.HideScrollBars Attached Dependency Property.
        /// </summary>
        public static readonly DependencyProperty HideScrollBarsProperty
            = DependencyProperty.RegisterAttached("HideScrollBars",
                typeof(bool),
                typeof(WebBrowserSuppressScrollBarsBehavior),
                new PropertyMetadata(HideScrollBarsPropertyChanged));

        private static void HideScrollBarsPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            WebBrowser browser = d as WebBrowser;
            if(browser == null){return;}

            // Adds a handler on every property change, so changing the value repeatedly adds more
            // Navigated handlers.
            browser.Navigated += BrowserNavigated;

            // We need an IWebBrowserWrapper to unit test and to do TDD so we wrap the WPF WebBrowser in this IWebBrowserWrapper
            var behavior = new WebBrowserSuppressScrollBarsBehaviorLogic(new WebBrowserWrapper(browser));
            // Applied immediately for an already loaded page; the Navigated handler applies it to
            // later pages.
            behavior.HideScrollBars();
        }
        #endregion DependencyProperties

        private static void BrowserNavigated(object sender, System.Windows.Navigation.NavigationEventArgs e)
        {
            // The event only comes from browsers hooked above, so sender is a WebBrowser.
            var browser = sender as WebBrowser;
            // We need an IWebBrowserWrapper to unit test and to do TDD so we wrap the WPF WebBrowser in this IWebBrowserWrapper
            var behavior = new WebBrowserSuppressScrollBarsBehaviorLogic(new WebBrowserWrapper(browser));
            behavior.HideScrollBars();
        }
    }
}
