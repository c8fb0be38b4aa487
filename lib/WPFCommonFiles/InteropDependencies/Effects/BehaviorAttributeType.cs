namespace InteropDependencies.Effects
{
    /// <summary>
    /// A built-in attribute of a behavior phase. None (Parameter) marks a custom named parameter; the panel view and the view models name some attributes differently, and each pair is one value.
    /// </summary>
    public enum BehaviorAttributeType
    {
        None,
        TypeStyle,
        CharacterDelivery,
        CharacterOrder,
        Movement,
        Loops,
        Duration,
        Offset,
        Delay,
        Darkness,
        RandomSpeed,
        Tension,
        Bounciness,
        Parameter = None,
        Style = TypeStyle,
        RenderType = CharacterDelivery,
        MovementType = Movement,
        LoopsCount = Loops,
        LoopIterations = Loops,
        LoopTime = Duration,
        DurationInFrames = Duration,
        RandomOffset = Offset,
        DurationInPercent = Darkness,
        Speed = RandomSpeed,
        Percentage = RandomSpeed
    }
}
