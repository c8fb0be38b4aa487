/*
 * URI helpers: one builds a scheme, host and port prefix, and the other sets a single query
 * parameter on a URL.
 */
using System;
using System.Web;

namespace ObsaDex.CloudServices.Api.SystemExtensions
{
    public static class UriExtensions
    {
        public static string GetBaseUri(this Uri uri)
        {
            return $"{uri.Scheme}://{uri.Host}:{uri.Port}";
        }

        /// <summary>
        /// An existing parameter with the same name has its value replaced rather than repeated.
        /// </summary>
        public static Uri AddQueryString(this Uri url, string paramName, string paramValue)
        {
            var uri = new UriBuilder(url);
            var queryString = HttpUtility.ParseQueryString(uri.Query);

            queryString[paramName] = paramValue;
            uri.Query = queryString.ToString();

            return uri.Uri;
        }
    }
}
