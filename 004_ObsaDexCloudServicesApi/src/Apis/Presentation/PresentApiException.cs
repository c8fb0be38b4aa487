/*
 * Base exception for presentation API failures, from which the unauthorized, invalid-credentials
 * and service-unavailable exceptions derive; it forwards the message and inner exception
 * unchanged.
 */
using System;

namespace ObsaDex.CloudServices.Api.Apis.Presentation
{
    public class PresentApiException : Exception
    {
        public PresentApiException()
        {
        }

        public PresentApiException(string message) : base(message)
        {
        }

        public PresentApiException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
