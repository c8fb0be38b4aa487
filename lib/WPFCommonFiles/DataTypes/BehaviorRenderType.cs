namespace WPFCommonFiles.DataTypes
{
    /// <summary>
    /// Whether a behavior animates the whole object or each character; MixedType when the selected behaviors differ.
    /// </summary>
    public enum BehaviorRenderType
    {
        NoRenderType,
        All,
        PerCharacter,
        MixedType,
        Object = All
    }
}
