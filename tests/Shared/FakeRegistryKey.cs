namespace TestShared
{
    using System.Collections.Generic;
    using System.Security;
    using EditionConstantsCS;

    /// <summary>
    /// A registry key in memory: its sub-keys and values; a denied key refuses to open sub-keys.
    /// </summary>
    internal class FakeRegistryKey : IRegistryKey
    {
        public Dictionary<string, FakeRegistryKey> SubKeys = new Dictionary<string, FakeRegistryKey>();
        public Dictionary<string, object> Values = new Dictionary<string, object>();
        public bool Deny;
        public bool Closed;

        public IRegistryKey OpenSubKey(string name, bool writable)
        {
            if (Deny)
            {
                throw new SecurityException();
            }

            return SubKeys.TryGetValue(name, out var key) ? key : null;
        }

        public object GetValue(string name, object defaultValue) => Values.TryGetValue(name, out var v) ? v : defaultValue;

        public void Close() => Closed = true;
    }
}
