namespace ObsaDex.CloudServices.Api.Apis.Presentation.Model
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Holds only the returned id; EnsureUserIsProvisionedByObsaDexIdAsync discards it.
    /// </summary>
    [DataContract]
    public class ProvisionUserResponse
    {
        [DataMember(Name = "obsaDexId")]
        public string ObsaDexId { get; set; }
    }
}
