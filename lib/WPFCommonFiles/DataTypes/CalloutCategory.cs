namespace WPFCommonFiles.DataTypes
{
    /// <summary>
    /// The category of a quick-property callout.
    /// </summary>
    public enum CalloutCategory
    {
        Box,
        Label
    }
}
