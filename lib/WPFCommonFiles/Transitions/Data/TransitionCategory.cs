namespace WPFCommonFiles.Transitions.Data
{
    /// <summary>
    /// The groups of the transition library.
    /// </summary>
    public enum TransitionCategory
    {
        All,
        Fades,
        Wipes,
        Blurs,
        Cat3D,
        Divisions,
        Movement,
        Objects,
        Radial,
        Solids,
        Splits,
        Stylized
    }
}
