namespace WPFCommonFiles.Mediators
{
    /// <summary>
    /// The tabs of the quiz section.
    /// </summary>
    public enum QuizTabType
    {
        Questions,
        Settings
    }
}
