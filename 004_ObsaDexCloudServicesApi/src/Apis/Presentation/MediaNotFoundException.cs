using System;

namespace ObsaDex.CloudServices.Api.Apis.Presentation
{
    /// <summary>
    /// A media record that the service answers with 404.
    /// </summary>
    public class MediaNotFoundException : MediaApiException
    {
        public MediaNotFoundException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
