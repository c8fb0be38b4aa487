/*
 * Holds WinInet option constants and the InternetSetOption import, plus COM service-provider
 * interfaces for reaching the native browser object behind a WPF WebBrowser.
 * GetWebBrowser2Interface asks the loaded document for that browser service and casts the result
 * to IWebBrowser2. GetDWebBrowserEvents_Event casts the same object to the events interface.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

namespace VideoReview
{
    [ExcludeFromCodeCoverage]
    static class WebBrowserNativeMethods
    {
        public static readonly int INTERNET_OPTION_SUPPRESS_BEHAVIOR = 81;
        public static readonly int INTERNET_SUPPRESS_COOKIE_PERSIST = 3;

        public static readonly int INTERNET_OPTION_END_BROWSER_SESSION = 42;

        /// <summary>
        /// Service id passed to QueryService to ask the document for the browser object.
        /// </summary>
        private static readonly Guid SID_SWebBrowserApp = new Guid("0002DF05-0000-0000-C000-000000000046");

        // --------------------------------------------------------------------
        // DLL imports
        // --------------------------------------------------------------------

        [DllImport("wininet.dll", EntryPoint = "InternetSetOption", CharSet = CharSet.Auto, SetLastError = true)]
        internal static extern bool InternetSetOption(int hInternet, int dwOption, IntPtr lpBuffer, int dwBufferLength);

        /// <summary>
        /// PreserveSig makes QueryService return the HRESULT instead of throwing.
        /// GetWebBrowser2Interface uses the declaration below, which throws on a failed lookup.
        /// </summary>
        [ComImport, Guid("6D5140C1-7436-11CE-8034-00AA006009FA"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        public interface IOleServiceProvider
        {
            [PreserveSig]
            UInt32 QueryService([In] ref Guid guidService, [In] ref Guid riid, [MarshalAs(UnmanagedType.IDispatch)] out Object ppvObject);
        }

        [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("6d5140c1-7436-11ce-8034-00aa006009fa")]
        public interface IServiceProvider
        {
            [return: MarshalAs(UnmanagedType.IUnknown)]
            Object QueryService(ref Guid guidService, ref Guid riid);
        }

        // --------------------------------------------------------------------
        // Utilities
        // --------------------------------------------------------------------

        public static SHDocVw.IWebBrowser2 GetWebBrowser2Interface(System.Windows.Controls.WebBrowser browser)
        {
            // Returns null until a document is loaded, because the service lookup goes through the
            // document object.
            if (browser == null || browser.Document == null)
            {
                return null;
            }

            var serviceProvider = (IServiceProvider)browser.Document;

            Guid serviceGuid = WebBrowserNativeMethods.SID_SWebBrowserApp;
            Guid iid = typeof(SHDocVw.IWebBrowser2).GUID;
            return (SHDocVw.IWebBrowser2)serviceProvider.QueryService(ref serviceGuid, ref iid);
        }

        public static SHDocVw.DWebBrowserEvents_Event GetDWebBrowserEvents_Event(System.Windows.Controls.WebBrowser browser)
        {
            // A null browser or document passes through as null. A non-null object that lacks the
            // events interface throws on the cast.
            return (SHDocVw.DWebBrowserEvents_Event)GetWebBrowser2Interface(browser);
        }
    }
}
