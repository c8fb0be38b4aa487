namespace Theming.PickerControl
{
    /// <summary>
    /// A theme picker's view model, shown by the panel's views.
    /// </summary>
    public interface IThemePickerViewModel
    {
    }
}
