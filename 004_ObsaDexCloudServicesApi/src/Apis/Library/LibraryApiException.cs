/*
 * Gives library service errors one common type to catch, with the usual empty, message-only and
 * message-with-inner-exception constructors.
 */
namespace ObsaDex.CloudServices.Api.Apis.Library
{
    using System;

    /// <summary>
    /// Base type of the library service's errors.
    /// </summary>
    public class LibraryApiException : Exception
    {
        public LibraryApiException()
        {
        }

        public LibraryApiException(string message)
            : base(message)
        {
        }

        public LibraryApiException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
