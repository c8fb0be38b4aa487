/*
 * Delegate for the browser's BeforeNavigate COM event; the strings are marshaled as BSTRs, and
 * setting the by-reference Cancel flag to true stops the navigation.
 */
using System;
using System.Runtime.InteropServices;

namespace SHDocVw
{
    [TypeIdentifier("eab22ac0-30c1-11cf-a7eb-0000c05bae0b", "SHDocVw.DWebBrowserEvents_BeforeNavigateEventHandler")]
    public delegate void DWebBrowserEvents_BeforeNavigateEventHandler([In, MarshalAs(UnmanagedType.BStr)] string URL, int Flags, [MarshalAs(UnmanagedType.BStr)] string TargetFrameName,
        [MarshalAs(UnmanagedType.Struct)] ref object PostData, [MarshalAs(UnmanagedType.BStr)] string Headers, [In, Out] ref bool Cancel);
}
