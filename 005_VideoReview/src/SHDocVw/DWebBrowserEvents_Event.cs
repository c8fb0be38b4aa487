using System.Runtime.InteropServices;

namespace SHDocVw
{
    /// <summary>
    /// Event source interface for the old DWebBrowserEvents dispinterface, so handlers can be
    /// attached with ordinary C# event syntax.
    /// </summary>
    [ComImport]
    [ComEventInterface(typeof(DWebBrowserEvents), typeof(DWebBrowserEvents))]
    [TypeIdentifier("eab22ac0-30c1-11cf-a7eb-0000c05bae0b", "SHDocVw.DWebBrowserEvents_Event")]
    public interface DWebBrowserEvents_Event
    {

        // Events
        event DWebBrowserEvents_BeforeNavigateEventHandler BeforeNavigate;
        event DWebBrowserEvents_NewWindowEventHandler NewWindow;

    }
}
