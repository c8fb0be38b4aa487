namespace ObsaDex.CloudServices.Api.Models
{
    /// <summary>
    /// A thumbnail sent with a new media record: the uploaded image's file id and its size.
    /// </summary>
    public class ThumbnailInfo
    {
        public string FileId { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
    }
}
