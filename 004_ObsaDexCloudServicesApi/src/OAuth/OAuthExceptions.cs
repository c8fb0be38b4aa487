using System;

namespace ObsaDex.CloudServices.Api.OAuth
{
    /// <summary>
    /// The token server answered with something other than a token or a known OAuth error.
    /// </summary>
    public class UnexpectedServerResponseException : Exception
    {
        public UnexpectedServerResponseException(string message) : base(message)
        {
        }

        public UnexpectedServerResponseException(string message, Exception inner) : base(message, inner)
        {
        }
    }

    /// <summary>
    /// The user's credentials were refused (OAuth invalid_request with a credentials detail).
    /// </summary>
    public class AuthenticationFailedException : Exception
    {
        public AuthenticationFailedException(string message) : base(message)
        {
        }
    }

    public class InvalidScopeException : Exception
    {
        public InvalidScopeException(string message) : base(message)
        {
        }
    }

    public class InvalidClientException : Exception
    {
        public InvalidClientException(string message) : base(message)
        {
        }
    }

    public class InvalidGrantException : Exception
    {
        public InvalidGrantException(string message) : base(message)
        {
        }
    }
}
