/*
 * Declares the browser control's COM event interface so that its BeforeNavigate and NewWindow
 * events can be received; being a dispinterface, calls arrive by dispatch id rather than by member
 * order.
 */
using System.Runtime.InteropServices;

namespace SHDocVw
{
    /// <summary>
    /// The browser's old event dispinterface; the dispatch ids are those of the type library.
    /// </summary>
    [TypeIdentifier]
    [ComImport]
    [Guid("EAB22AC2-30C1-11CF-A7EB-0000C05BAE0B")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface DWebBrowserEvents
    {
        /// <summary>
        /// Setting Cancel to true stops this navigation.
        /// </summary>
        [DispId(100)]
        void BeforeNavigate([In, MarshalAs(UnmanagedType.BStr)] string URL, int Flags, [MarshalAs(UnmanagedType.BStr)] string TargetFrameName,
            [MarshalAs(UnmanagedType.Struct)] ref object PostData, [MarshalAs(UnmanagedType.BStr)] string Headers, [In, Out] ref bool Cancel);

        /// <summary>
        /// Same parameters as DWebBrowserEvents_NewWindowEventHandler.
        /// </summary>
        [DispId(107)]
        void NewWindow([In, MarshalAs(UnmanagedType.BStr)] string URL, int Flags, [MarshalAs(UnmanagedType.BStr)] string TargetFrameName,
            [MarshalAs(UnmanagedType.Struct)] ref object PostData, [MarshalAs(UnmanagedType.BStr)] string Headers, [In, Out] ref bool Processed);
    }
}
