namespace SharedManagedTypes.UserDataMigration
{
    /// <summary>
    /// Moves a kind of user data from the previous version's location to this version's.
    /// </summary>
    public interface IUserDataMigrator
    {
        void Migrate();
    }
}
