/*
 * Event-side view of the DWebBrowserEvents COM source interface, so .NET code can subscribe to
 * BeforeNavigate and NewWindow with ordinary event syntax.
 */
using System.Runtime.InteropServices;

namespace SHDocVw
{
    [ComImport]
    [Guid("EAB22AC2-30C1-11CF-A7EB-0000C05BAE0B")]
    [ComEventInterface(typeof(DWebBrowserEvents), typeof(DWebBrowserEvents))]
    [TypeIdentifier("eab22ac0-30c1-11cf-a7eb-0000c05bae0b", "SHDocVw.DWebBrowserEvents_Event")]
    public interface DWebBrowserEvents_Event
    {

        // Events
        event DWebBrowserEvents_BeforeNavigateEventHandler BeforeNavigate;
        event DWebBrowserEvents_NewWindowEventHandler NewWindow;

    }
}
