using System;

namespace ObsaDex.CloudServices.Api.Apis.Exceptions
{
    /// <summary>
    /// The service answered 404 for the id asked for.
    /// </summary>
    public class IdNotFoundException : Exception
    {
        public IdNotFoundException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
