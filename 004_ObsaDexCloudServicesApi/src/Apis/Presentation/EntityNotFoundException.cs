using System;

namespace ObsaDex.CloudServices.Api.Apis.Presentation
{
    /// <summary>
    /// A user, group or folder that the service does not know (404, or 400 for a malformed id).
    /// </summary>
    public class EntityNotFoundException : PresentApiException
    {
        public EntityNotFoundException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
