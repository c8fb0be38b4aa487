namespace InteropDependencies.Registration
{
    /// <summary>
    /// The kind of licence the registration gate holds; Trial while no key is registered.
    /// </summary>
    public enum LicenseType
    {
        Trial,
        Registered,
        Site,
        Academic,
        NotForResale,
        CommercialMulti
    }
}
