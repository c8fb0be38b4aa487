/*
 * Exception for an unavailable service, derived from PresentApiException so that catching the base
 * also catches it; the constructors only forward the message and inner exception.
 */
using System;

namespace ObsaDex.CloudServices.Api.Apis.Presentation
{
    public class ServiceUnavailableException : PresentApiException
    {
        public ServiceUnavailableException()
        {
        }

        public ServiceUnavailableException(string message) : base(message)
        {
        }

        public ServiceUnavailableException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
