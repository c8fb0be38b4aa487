namespace WPFCommonFiles.Interfaces
{
    using WPFCommonFiles.AttachedProperties;

    /// <summary>
    /// Groups the engine edits made between a start and an end call into one undo step.
    /// Implemented by the editor and handed in.
    /// </summary>
    public interface IHistoryFreezer
    {
        void StartControlEdit(FreezeType freezeType);

        void EndControlEdit(FreezeType freezeType, bool cancel = false);
    }
}
