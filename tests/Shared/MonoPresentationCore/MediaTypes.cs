// Test-only stand-in for WPF's PresentationCore, copied next to the tests that run under Mono
// (which has no WPF). It holds only the types that the signatures and fields of the tested
// classes name, so that Mono can load those classes; it does none of WPF's work. On Windows the
// real assembly in the GAC is loaded instead.
namespace System.Windows.Media
{
    public struct Color
    {
    }

    public abstract class ImageSource
    {
    }
}
