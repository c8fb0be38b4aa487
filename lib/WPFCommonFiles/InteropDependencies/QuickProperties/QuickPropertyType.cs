namespace InteropDependencies.QuickProperties
{
    /// <summary>
    /// The kinds of quick property.
    /// </summary>
    public enum QuickPropertyType
    {
        Text,
        Callout,
        Arrow,
        Visual,
        Audio
    }
}
