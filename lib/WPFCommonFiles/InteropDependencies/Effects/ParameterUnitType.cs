namespace InteropDependencies.Effects
{
    /// <summary>
    /// The unit of a behavior parameter.
    /// </summary>
    public enum ParameterUnitType
    {
        None,
        Pixels,
        Discreet,
        Radians,
        Percentage,
        Seconds,
        Distance = Pixels,
        Radian = Radians,
        Angle = Radians
    }
}
