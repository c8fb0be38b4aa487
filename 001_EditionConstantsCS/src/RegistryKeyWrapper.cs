/*
 * Adapts a Microsoft.Win32 RegistryKey to IRegistryKey, wrapping each opened subkey in a new
 * wrapper.
 */
namespace EditionConstantsCS
{
    using Microsoft.Win32;

    public class RegistryKeyWrapper : IRegistryKey
    {
        private readonly RegistryKey _registryKey;

        public RegistryKeyWrapper(RegistryKey registryKey)
        {
            _registryKey = registryKey;
        }

        public IRegistryKey OpenSubKey(string name, bool writable)
        {
            var subKey = _registryKey.OpenSubKey(name, writable);

            // A missing subkey comes back as null rather than as a wrapper, so callers such as
            // GetInstalledLanguage can test for it.
            return subKey == null ? null : new RegistryKeyWrapper(subKey);
        }

        public object GetValue(string name, object defaultValue)
        {
            // A null inner key reads as the default value.
            if (_registryKey == null)
            {
                return defaultValue;
            }

            return _registryKey.GetValue(name, defaultValue);
        }

        public void Close()
        {
            _registryKey?.Close();
        }
    }
}
