namespace SharedManagedTypes.IOHelpers
{
    /// <summary>
    /// Makes a second name for an existing file, sharing its data.
    /// </summary>
    public interface IHardLink
    {
        void CreateHardLink(string newFileName, string existingFileName);
    }
}
