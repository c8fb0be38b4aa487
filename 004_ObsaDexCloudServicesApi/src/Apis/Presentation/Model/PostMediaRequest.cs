/*
 * Json.NET body for posting a media item with thumbnails, text fields, optional coordinates, tags
 * and the ids of its XMP, poster and sprites files. JsonProperty fixes the property names, and
 * they mix styles: is_review and date_recorded are in snake case, while the file ids are in
 * camelCase.
 */
namespace ObsaDex.CloudServices.Api.Apis.Presentation.Model
{
    using System.Collections.Generic;

    using Newtonsoft.Json;
    using ObsaDex.CloudServices.Api.Models;

    public class PostMediaRequest
    {
        [JsonProperty("thumbnails")]
        public List<ThumbnailInfo> Thumbnails { get; set; }

        [JsonProperty("title")]
        public string Title { get; set; }
        
        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("latitude")]
        public float? Latitude { get; set; }

        [JsonProperty("longitude")]
        public float? Longitude { get; set; }

        [JsonProperty("is_review")]
        public bool IsReview { get; set; }

        [JsonProperty("date_recorded")]
        public string DateRecorded { get; set; }

        [JsonProperty("tags")]
        public string[] Tags { get; set; }
        
        [JsonProperty("xmpFileId")]
        public string XmpFileId { get; set; }

        [JsonProperty("posterFileId")]
        public string PosterFileId { get; set; }

        /// <summary>
        /// The property is named SpriteFileId, but it serializes as spritesFileId.
        /// </summary>
        [JsonProperty("spritesFileId")]
        public string SpriteFileId { get; set; }
    }
}
