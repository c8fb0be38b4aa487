using System;

namespace ObsaDex.CloudServices.Api.Apis.Errors
{
    /// <summary>
    /// The service answered 401: no token, or one it does not accept.
    /// </summary>
    public class UnauthorizedException : Exception
    {
        public UnauthorizedException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
