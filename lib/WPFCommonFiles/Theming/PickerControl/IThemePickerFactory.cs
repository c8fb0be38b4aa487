namespace Theming.PickerControl
{
    /// <summary>
    /// Makes the theme pickers of the properties panel; handed in by the editor.
    /// </summary>
    public interface IThemePickerFactory
    {
        IThemePickerViewModel CreateQuickPropertiesThemePicker();

        IThemePickerViewModel CreateCalloutThemePicker();
    }
}
