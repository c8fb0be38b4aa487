namespace WPFCommonFiles.DataTypes
{
    /// <summary>
    /// The order in which characters animate; Mixed when the selected behaviors differ.
    /// </summary>
    public enum BehaviorCharacterOrderType
    {
        NoOrder,
        ForwardOrder,
        ReverseOrder,
        CenterOutOrder,
        EndsInOrder,
        Random,
        RandomClose,
        RandomFade,
        RandomGrid,
        LeftToRight,
        RightToLeft,
        TopToBottom,
        BottomToTop,
        ImpactIn,
        ImpactOut,
        Mixed
    }
}
