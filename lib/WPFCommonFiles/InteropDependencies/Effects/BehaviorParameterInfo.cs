namespace InteropDependencies.Effects
{
    /// <summary>
    /// A named parameter of a behavior phase: its control, unit, range and current value.
    /// </summary>
    public class BehaviorParameterInfo
    {
        public string Name { get; set; }

        public ParameterUserInterfaceType InterfaceType { get; set; }

        public ParameterUnitType UnitType { get; set; }

        public double CurrentValue { get; set; }

        public double MinValue { get; set; }

        public double MaxValue { get; set; }
    }
}
