namespace WPFCommonFiles.DataTypes
{
    /// <summary>
    /// The direction of a behavior parameter; Mixed when the selected behaviors differ.
    /// </summary>
    public enum BehaviorDirectionType
    {
        Default,
        Left,
        Right,
        Center,
        Both,
        Mixed
    }
}
