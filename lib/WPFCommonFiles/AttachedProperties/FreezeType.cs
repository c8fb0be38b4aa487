namespace WPFCommonFiles.AttachedProperties
{
    /// <summary>
    /// The kind of edit that the history freezer groups into one undo step.
    /// </summary>
    public enum FreezeType
    {
        Control,
        TextInput,
        Behavior,
        LeftClickSoundFileName,
        kIsolateAudio
    }
}
