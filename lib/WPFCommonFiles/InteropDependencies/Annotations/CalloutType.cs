namespace InteropDependencies.Annotations
{
    /// <summary>
    /// The kind of callout an annotation edit targets.
    /// </summary>
    public enum CalloutType
    {
        Highlight,
        Blur,
        Pixelation,
        KeystrokeCallout,
        SketchMotion,
        Remix,
        RemixLine,
        REMIX_CALLOUT = Remix
    }
}
