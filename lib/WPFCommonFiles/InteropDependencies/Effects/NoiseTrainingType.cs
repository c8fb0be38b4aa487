namespace InteropDependencies.Effects
{
    /// <summary>
    /// How the noise-removal profile is made.
    /// </summary>
    public enum NoiseTrainingType
    {
        kAutomatic,
        kAnalyzed
    }
}
