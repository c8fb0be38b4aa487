namespace WPFCommonFiles.DataTypes
{
    /// <summary>
    /// The fill of a remix callout.
    /// </summary>
    public enum RemixCalloutFillStyle
    {
        Solid,
        Gradient
    }
}
