namespace InteropDependencies.Effects
{
    /// <summary>
    /// How a media matte uses the track above it.
    /// </summary>
    public enum MatteModes
    {
        None,
        Alpha,
        InvertAlpha,
        Luminosity,
        InvertLuminosity
    }
}
