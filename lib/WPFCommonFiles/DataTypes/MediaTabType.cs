namespace WPFCommonFiles.DataTypes
{
    /// <summary>
    /// The tabs of the properties panel; each value is the tab's index (the audio tab is index 3).
    /// </summary>
    public enum MediaTabType
    {
        Default,
        VisualEffects,
        BasicCursor,
        AudioEffects = 3,
        Behaviors,
        Annotations,
        Callout,
        Text,
        QuickProperties,
        Placeholder
    }
}
