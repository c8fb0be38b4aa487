/*
 * Exception for rejected credentials, derived from PresentApiException so that handlers for the
 * base also catch it; the constructors only forward to the base.
 */
using System;

namespace ObsaDex.CloudServices.Api.Apis.Presentation
{
    public class InvalidCredentialsException : PresentApiException
    {
        public InvalidCredentialsException()
        {
        }

        public InvalidCredentialsException(string message) : base(message)
        {
        }

        public InvalidCredentialsException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
