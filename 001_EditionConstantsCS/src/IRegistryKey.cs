/*
 * Minimal registry key surface, so code can read keys through wrappers or substitutes.
 */
namespace EditionConstantsCS
{
    public interface IRegistryKey
    {
        IRegistryKey OpenSubKey(string name, bool writable);

        object GetValue(string name, object defaultValue);

        void Close();
    }
}
