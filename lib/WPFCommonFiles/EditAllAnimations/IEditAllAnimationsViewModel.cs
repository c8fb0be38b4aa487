namespace WPFCommonFiles.EditAllAnimations
{
    /// <summary>
    /// Whether edits go to every animation of the selection. Implemented by the editor and handed in.
    /// </summary>
    public interface IEditAllAnimationsViewModel
    {
        bool EditAllAnimations { get; }

        void UpdateEditAllAnimations(EditAllAnimationsArgs args);
    }
}
