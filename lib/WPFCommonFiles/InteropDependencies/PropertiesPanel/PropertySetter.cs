namespace InteropDependencies.PropertiesPanel
{
    /// <summary>
    /// How an edit applies to animated values: the whole property, or (while editing all animations) the settings or the unit value.
    /// </summary>
    public enum PropertySetter
    {
        Full,
        Settings,
        Unit
    }
}
