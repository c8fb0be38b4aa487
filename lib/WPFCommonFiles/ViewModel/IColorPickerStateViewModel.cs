namespace WPFCommonFiles.ViewModel
{
    /// <summary>
    /// The editor's record of an open colour picker, so that keyboard focus returns to the editor
    /// when the picker closes. Implemented by the editor and handed in.
    /// </summary>
    public interface IColorPickerStateViewModel
    {
        bool IsColorPickerOpen { get; set; }

        void GiveFocusBackIfInEditingMode();
    }
}
