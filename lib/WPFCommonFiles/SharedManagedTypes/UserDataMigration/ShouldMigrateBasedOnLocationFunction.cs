namespace SharedManagedTypes.UserDataMigration
{
    /// <summary>
    /// Decides from the old and the new location whether user data is migrated.
    /// </summary>
    public delegate bool ShouldMigrateBasedOnLocationFunction(string sourcePath, string destinationPath);
}
