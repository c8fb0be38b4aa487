// Test-only, as MediaTypes.cs: PropertiesPanel's PropertiesExpander keeps a field of this type, and
// every effect, clip-speed and hotspot view model builds one, so Mono must be able to load it.
namespace System.Windows
{
    public enum Visibility
    {
        Visible,
        Hidden,
        Collapsed,
    }
}
