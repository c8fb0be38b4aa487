namespace WPFCommonFiles.Wrappers
{
    using System.Windows;

    /// <summary>
    /// The editor's main window, the owner of the panel's dialogs. Implemented by the editor and handed in.
    /// </summary>
    public interface IApplicationMainWindowWrapper
    {
        Window Window { get; }
    }
}
