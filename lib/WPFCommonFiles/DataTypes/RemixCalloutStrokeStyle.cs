namespace WPFCommonFiles.DataTypes
{
    /// <summary>
    /// The stroke of a remix callout or line.
    /// </summary>
    public enum RemixCalloutStrokeStyle
    {
        Solid,
        Dash,
        Dot,
        DashDot,
        DashDotDot,
        SolidStroke,
        DashedStroke,
        DottedStroke,
        ScientificStroke,
        CartoonStroke
    }
}
