namespace DynamicResources
{
    using System.Windows;

    /// <summary>
    /// Finds a string under the key in the application's resources, else gives the fallback.
    /// </summary>
    public class DynamicResourceResolver : IDynamicResourceResolver
    {
        public string GetResource(string key, string fallback) =>
            Application.Current?.TryFindResource(key) as string ?? fallback;
    }
}
