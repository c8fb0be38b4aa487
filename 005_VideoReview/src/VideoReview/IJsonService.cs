/*
 * Contract for adding a string key/value to JSON text and for reading a key's value.
 */
namespace VideoReview
{
    public interface IJsonService
    {
        string Add(string jsonToModify, string key, string value);
        string GetValue(string json, string key);
    }
}
