namespace WPFCommonFiles.DataTypes
{
    /// <summary>
    /// The style of a behavior phase; Mixed when the selected behaviors differ.
    /// </summary>
    public enum BehaviorStyleType
    {
        NoStyleType,
        Fade,
        Mixed
    }
}
