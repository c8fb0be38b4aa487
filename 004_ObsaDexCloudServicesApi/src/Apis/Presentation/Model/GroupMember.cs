/*
 * Settable record of one group member: an id, an ObsaDexId, an email address and a role string.
 */
namespace ObsaDex.CloudServices.Api.Apis.Presentation.Model
{
    public class GroupMember
    {
        public string Id { get; set; }
        public string ObsaDexId { get; set; }
        public string EmailAddress { get; set; }
        public string Role { get; set; }
    }
}
