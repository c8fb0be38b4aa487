namespace InteropDependencies.Annotations
{
    /// <summary>
    /// A colour property of a callout.
    /// </summary>
    public enum CalloutPropertyType
    {
        FillColor,
        BorderColor,
        SketchMotionColor
    }
}
