namespace WPFCommonFiles
{
    using WPFCommonFiles.DataTypes;

    /// <summary>
    /// Opens the panel and picks its tab when the selection changes.
    /// </summary>
    public interface IPropertiesPanelViewChanger
    {
        void OpenPropertiesPanelOnSelectionChange(UpdateUIEventArgs updateUIArgs);

        void ChangeMediaView(MediaTabType mediaTabType);
    }
}
