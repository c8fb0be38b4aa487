/*
 * Passes a link to Process.Start only when it parses as an absolute http or https URI. Anything
 * else, including an empty string, is ignored.
 */
using System;
using System.Diagnostics;

namespace VideoReview
{
    public class ProcessWrapper : IBrowserService
    {
        public void Launch(string uri)
        {
            Uri parsedUri;
            if (!Uri.TryCreate(uri, UriKind.Absolute, out parsedUri)
                || (parsedUri.Scheme != Uri.UriSchemeHttp && parsedUri.Scheme != Uri.UriSchemeHttps))
            {
                return;
            }

            Process.Start(uri);
        }
    }
}
