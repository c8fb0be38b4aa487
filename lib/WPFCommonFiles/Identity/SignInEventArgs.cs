/*
 * Payload types for the identity service's SignedIn and SignInError events; each holds one string
 * that is set in the constructor and cannot change afterwards.
 */
namespace WPFCommonFiles.Identity
{
    using System;

    public class SignedInEventArgs : EventArgs
    {
        public SignedInEventArgs(string emailAddress)
        {
            EmailAddress = emailAddress;
        }

        public string EmailAddress { get; }
    }

    public class SignInErrorEventArgs : EventArgs
    {
        public SignInErrorEventArgs(string message)
        {
            Message = message;
        }

        public string Message { get; }
    }
}
