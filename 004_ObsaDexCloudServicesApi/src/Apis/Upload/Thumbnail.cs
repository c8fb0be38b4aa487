using System;

namespace ObsaDex.CloudServices.Api.Apis.Upload
{
    /// <summary>
    /// A thumbnail the storage service keeps for a file, as listed in its metadata.
    /// </summary>
    public class Thumbnail
    {
        public Uri Url { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
    }
}
