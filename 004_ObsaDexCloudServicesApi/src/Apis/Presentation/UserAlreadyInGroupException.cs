/*
 * Thrown by AddMemberToGroupAsync on a 409; it derives from Exception, not PresentApiException, so
 * it needs its own catch.
 */
using System;

namespace ObsaDex.CloudServices.Api.Apis.Presentation
{
    public class UserAlreadyInGroupException : Exception
    {
        public UserAlreadyInGroupException()
        {
        }

        public UserAlreadyInGroupException(string message) : base(message)
        {
        }

        public UserAlreadyInGroupException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
