/*
 * Adds a string property to a JSON object or reads one back, turning unparsable input into an
 * empty string rather than an exception.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;

namespace VideoReview
{
    public class JObjectWrapper : IJsonService
    {
        public string Add(string jsonToModify, string keyToAdd, string valueToAdd)
        {
            // Null or empty JSON yields an empty string, while a null or empty key or value
            // throws.
            if(string.IsNullOrEmpty(jsonToModify)) { return string.Empty; }
            if(string.IsNullOrEmpty(keyToAdd)) { throw new ArgumentException("String argument should not be null or empty.", nameof(keyToAdd)); }
            if(string.IsNullOrEmpty(valueToAdd)) { throw new ArgumentException("String argument should not be null or empty.", nameof(valueToAdd)); }

            JObject jObject;
            try
            {
                jObject = JObject.Parse(jsonToModify);
            }
            catch(JsonReaderException)
            {
                return string.Empty;
            }

            // JObject.Add throws when the key already exists, so an existing property is never
            // overwritten.
            jObject.Add(keyToAdd, valueToAdd);
            return jObject.ToString(Formatting.None);
        }

        public string GetValue(string json, string key)
        {
            JObject jObject;
            try
            {
                jObject = JObject.Parse(json);
            }
            catch (JsonReaderException)
            {
                return string.Empty;
            }
            // A missing key gives an empty string, and an object or array value comes back as its
            // JSON text.
            return jObject[key]?.ToString() ?? string.Empty;
        }
    }
}
