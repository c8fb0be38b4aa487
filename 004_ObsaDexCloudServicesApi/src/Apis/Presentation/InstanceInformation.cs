/*
 * Plain data holder that the instance information endpoint's response is deserialized into.
 */
namespace ObsaDex.CloudServices.Api.Apis.Presentation
{
    public class InstanceInformation
    {
        public string InstanceDescription { get; set; }
        public string TenantId { get; set; }
        public string ClientId { get; set; }
    }
}
