/*
 * Thrown by the folder and group clients for 401 and 403 responses; as a PresentApiException
 * subtype, handlers for the base also catch it.
 */
using System;

namespace ObsaDex.CloudServices.Api.Apis.Presentation
{
    public class UnauthorizedUserException : PresentApiException
    {
        public UnauthorizedUserException()
        {
        }

        public UnauthorizedUserException(string message) : base(message)
        {
        }

        public UnauthorizedUserException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
