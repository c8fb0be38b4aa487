namespace InteropDependencies.Annotations
{
    /// <summary>
    /// The look of a keystroke callout; NoKeystroke when none is chosen.
    /// </summary>
    public enum KeystrokeStyle
    {
        NoKeystroke
    }
}
