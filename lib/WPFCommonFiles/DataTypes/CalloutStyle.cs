namespace WPFCommonFiles.DataTypes
{
    /// <summary>
    /// The style family of a callout.
    /// </summary>
    public enum CalloutStyle
    {
        Basic,
        Simple,
        Abstract,
        Bold,
        Urban
    }
}
