namespace WPFCommonFiles.Interfaces
{
    /// <summary>
    /// Gives a view the history freezer that its edits go through.
    /// </summary>
    public interface IHistoryFreezerProvider
    {
        IHistoryFreezer HistoryFreezer { get; }
    }
}
