using System;
using System.Runtime.InteropServices;

namespace VideoReview
{
    /// <summary>
    /// Process-wide WinINet settings for the web browser dialog: cookies kept in memory only, and
    /// the session (with its cookies) ended on request.
    /// </summary>
    internal static class WinInetHelper
    {
        public static void SuppressCookiePersistence()
        {
            var option = Marshal.AllocHGlobal(sizeof(int));
            try
            {
                Marshal.WriteInt32(option, WebBrowserNativeMethods.INTERNET_SUPPRESS_COOKIE_PERSIST);
                WebBrowserNativeMethods.InternetSetOption(0, WebBrowserNativeMethods.INTERNET_OPTION_SUPPRESS_BEHAVIOR, option, sizeof(int));
            }
            finally
            {
                Marshal.FreeHGlobal(option);
            }
        }

        public static void EndBrowserSession()
        {
            WebBrowserNativeMethods.InternetSetOption(0, WebBrowserNativeMethods.INTERNET_OPTION_END_BROWSER_SESSION, IntPtr.Zero, 0);
        }
    }
}
