namespace ObsaDex.CloudServices.Api.Apis.Presentation.Model
{
    using System.Runtime.Serialization;

    /// <summary>
    /// UserApi fills either ObsaDexId alone or EmailAddress with an optional DisplayName. The
    /// other fields stay null.
    /// </summary>
    [DataContract]
    public class ProvisionUserRequest
    {
        [DataMember(Name = "obsaDexId")]
        public string ObsaDexId { get; set; }

        [DataMember(Name = "emailAddress")]
        public string EmailAddress { get; set; }

        [DataMember(Name = "displayName")]
        public string DisplayName { get; set; }

        /// <summary>
        /// ObsaDexId is not part of this text.
        /// </summary>
        public override string ToString()
        {
            return $"ProvisionUserRequest[ EmailAddress = '{this.EmailAddress}', DisplayName = '{this.DisplayName}'";
        }
    }
}
