/*
 * Exception for library API failures about a destination, derived from LibraryApiException. Its
 * three constructors only pass an optional message and inner exception through to the base.
 */
namespace ObsaDex.CloudServices.Api.Apis.Library
{
    using System;
    
    public class DestinationDoesNotExistException : LibraryApiException
    {
        public DestinationDoesNotExistException()
        {
        }

        public DestinationDoesNotExistException(string message)
            : base(message)
        {
        }

        public DestinationDoesNotExistException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
