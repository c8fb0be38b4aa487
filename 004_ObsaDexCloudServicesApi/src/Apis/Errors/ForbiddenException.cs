using System;

namespace ObsaDex.CloudServices.Api.Apis.Errors
{
    /// <summary>
    /// The service answered 403: the user may not touch this item.
    /// </summary>
    public class ForbiddenException : Exception
    {
        public ForbiddenException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
