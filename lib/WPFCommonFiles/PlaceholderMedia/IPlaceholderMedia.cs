namespace WPFCommonFiles.PlaceholderMedia
{
    /// <summary>
    /// The editor's placeholder media edits. Implemented by the editor and handed in.
    /// </summary>
    public interface IPlaceholderMedia
    {
        void ChangeSelectedPlaceholderName(string name);

        void ChangeSelectedPlaceholderNote(string note);
    }
}
