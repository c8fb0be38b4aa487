namespace InteropDependencies.Effects
{
    /// <summary>
    /// The control that edits a behavior parameter.
    /// </summary>
    public enum ParameterUserInterfaceType
    {
        TextValue,
        ComboBoxMovement,
        ComboBoxDirection
    }
}
