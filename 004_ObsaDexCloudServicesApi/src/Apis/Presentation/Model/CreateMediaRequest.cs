/*
 * Request body for creating a media item under a parent folder given by hash, using camelCase
 * data-contract names. Privacy and TranscriptionOption carry StringEnumConverter, so Json.NET
 * writes them as enum member names rather than numbers.
 */
namespace ObsaDex.CloudServices.Api.Apis.Presentation.Model
{
    using System.Runtime.Serialization;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;

    [DataContract]
    public class CreateMediaRequest
    {
        [DataMember(Name = "title")]
        public string Title { get; set; }

        [DataMember(Name = "parentFolderHash")]
        public string ParentFolderHash { get; set; }
        
        [JsonConverter(typeof(StringEnumConverter))]
        [DataMember(Name = "privacy")]
        public MediaPrivacy Privacy { get; set; }
        
        [JsonConverter(typeof(StringEnumConverter))]
        [DataMember(Name = "transcriptionOption")]
        public TranscriptionOption TranscriptionOption { get; set; }

        [DataMember(Name = "mediaFileId")]
        public string MediaFileId { get; set; }
        
        [DataMember(Name = "description")]
        public string Description { get; set; }
    }
}
