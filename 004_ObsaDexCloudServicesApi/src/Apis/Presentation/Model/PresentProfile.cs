/*
 * Profile body returned by UserApi.GetProfileAsync: the user's id, email address and display name,
 * plus the UserCanCreate flag.
 */
namespace ObsaDex.CloudServices.Api.Apis.Presentation.Model
{
    public class PresentProfile
    {
        public string ObsaDexId { get; set; }
        public string EmailAddress { get; set; }
        public string DisplayName { get; set; }
        public bool UserCanCreate { get; set; }
    }
}
