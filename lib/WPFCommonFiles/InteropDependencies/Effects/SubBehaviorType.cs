namespace InteropDependencies.Effects
{
    /// <summary>
    /// The three phases of a behavior. The panel names them In, Center and Out; the engine names them SubBehaviorAnimate*.
    /// </summary>
    public enum SubBehaviorType
    {
        SubBehaviorAnimateIn,
        SubBehaviorAnimateDuring,
        SubBehaviorAnimateOut,
        In = SubBehaviorAnimateIn,
        Center = SubBehaviorAnimateDuring,
        Out = SubBehaviorAnimateOut
    }
}
