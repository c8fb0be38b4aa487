namespace WPFCommonFiles
{
    using System.Windows.Input;

    /// <summary>
    /// Whether the properties panel is open, and the command that opens or closes it.
    /// </summary>
    public interface IPropertiesPanelVisualState
    {
        bool IsPanelOpen { get; set; }

        ICommand TogglePropertiesCommand { get; }
    }
}
