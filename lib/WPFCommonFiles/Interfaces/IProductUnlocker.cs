namespace WPFCommonFiles.Interfaces
{
    /// <summary>
    /// Activates a product key; true when the key is activated.
    /// </summary>
    public interface IProductUnlocker
    {
        bool Unlock(string key);
    }
}
