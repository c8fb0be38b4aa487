/*
 * Request body naming the uploaded media, poster, XMP and sprites files plus a description, using
 * camelCase data-contract names. ToString serializes with Json.NET, which honors those DataMember
 * names, so its indented JSON shows mediaFileId, posterFileId and the rest.
 */
namespace ObsaDex.CloudServices.Api.Apis.Presentation.Model
{
    using System.Runtime.Serialization;

    using Newtonsoft.Json;

    [DataContract]
    public class CompleteMediaRequest
    {
        [DataMember(Name = "mediaFileId")]
        public string MediaFileId { get; set; }

        [DataMember(Name = "posterFileId")]
        public string PosterFileId { get; set; }
        
        [DataMember(Name = "xmpFileId")]
        public string XmpFileId { get; set; }

        [DataMember(Name = "spritesFileId")]
        public string SpritesFileId { get; set; }
        
        [DataMember(Name = "description")]
        public string Description { get; set; }

        public override string ToString()
        {
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }
    }
}
