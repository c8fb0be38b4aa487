namespace InteropDependencies.Registration
{
    /// <summary>
    /// The kind of licence the registration gate holds.
    /// </summary>
    public enum LicenseType
    {
        Registered,
        Site,
        Academic,
        NotForResale,
        CommercialMulti
    }
}
