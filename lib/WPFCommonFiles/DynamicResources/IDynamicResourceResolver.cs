namespace DynamicResources
{
    /// <summary>
    /// Looks up a string resource by key at run time, so that the editor can replace a text;
    /// the fallback is returned when nothing replaces it.
    /// </summary>
    public interface IDynamicResourceResolver
    {
        string GetResource(string key, string fallback);
    }
}
