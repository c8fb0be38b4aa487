namespace ObsaDex.CloudServices.Api.Apis.Presentation.Model
{
    using System.Runtime.Serialization;

    /// <summary>
    /// No names are given, so members serialize as ObsaDexId and Name.
    /// </summary>
    [DataContract]
    public class CreateFolderRequest
    {
        [DataMember]
        public string ObsaDexId { get; set; }

        [DataMember]
        public string Name { get; set; }
    }
}
