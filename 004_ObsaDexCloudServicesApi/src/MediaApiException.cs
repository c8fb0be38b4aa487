using System;

namespace ObsaDex.CloudServices.Api
{
    /// <summary>
    /// An exception to represent a Media API operation that failed unexpectedly.
    /// </summary>
    public class MediaApiException : Exception
    {
        /// <summary>
        /// Exception with no message, for callers that need a parameterless constructor.
        /// </summary>
        public MediaApiException()
        {
        }
        
        public MediaApiException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Keeps the underlying failure as the inner exception.
        /// </summary>
        public MediaApiException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
