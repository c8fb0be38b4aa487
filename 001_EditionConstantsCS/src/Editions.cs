namespace EditionConstantsCS
{
    /// <summary>
    /// The editions that one source builds; EditionConstants.EditionId holds one of them.
    /// </summary>
    public enum Editions
    {
        Retail,
        CnJ,
        PassiveLicensing,
        Beta
    }
}
