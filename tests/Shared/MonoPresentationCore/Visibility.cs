// Test-only stand-in for WPF's Visibility (see MediaTypes.cs): the panel's section expander keeps
// one in a field, so Mono must find the type to load the effect view models that create it.
namespace System.Windows
{
    public enum Visibility : byte
    {
        Visible,
        Hidden,
        Collapsed
    }
}
