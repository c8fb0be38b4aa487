namespace WPFCommonFiles.Effects
{
    /// <summary>
    /// The family an effect type belongs to, which decides the panel section that shows it.
    /// </summary>
    public enum EffectCategory
    {
        Visual,
        VisualExtended,
        VisualScene,
        Audio,
        AudioExtended,
        Cursor,
        Behavior,
        Template,
        Theme,
        Unsupported,
        Behaviors = Behavior
    }
}
