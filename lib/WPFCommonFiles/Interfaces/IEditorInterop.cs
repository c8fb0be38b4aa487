namespace WPFCommonFiles.Interfaces
{
    /// <summary>
    /// Editor actions that the panel starts. Implemented by the editor and handed in.
    /// </summary>
    public interface IEditorInterop
    {
        void PreviewQuiz();
    }
}
