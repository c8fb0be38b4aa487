/*
 * Exception for failures getting a presentation. It derives directly from Exception, not from
 * PresentApiException, so handlers for that base type will not catch it.
 */
using System;

namespace ObsaDex.CloudServices.Api.Apis.Presentation
{
    public class GetPresentationException : Exception
    {
        public GetPresentationException()
        {
        }

        public GetPresentationException(string message) : base(message)
        {
        }

        public GetPresentationException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
