namespace WPFCommonFiles.DataTypes
{
    /// <summary>
    /// The end styles of a remix line.
    /// </summary>
    public enum RemixLineEnds
    {
        FlatAndFlat,
        ArrowAndFlat,
        BothEndsArrows,
        ArrowAndCircle,
        CircleAndCircle,
        DoubleBarredEnds,
        UpwardAndDownwardArrows,
        UpwardAndDownwardThinArrows
    }
}
