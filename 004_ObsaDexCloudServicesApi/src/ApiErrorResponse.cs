/*
 * Carries the `message` field that `GetErrorString` reads from an error response body.
 */
using System.Runtime.Serialization;

namespace ObsaDex.CloudServices.Api
{
    class ApiErrorResponse
    {
        [DataMember(Name = "message")]
        public string Message { get; set; }
    }
}
