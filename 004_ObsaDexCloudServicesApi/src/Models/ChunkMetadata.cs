namespace ObsaDex.CloudServices.Api.Models
{
    /// <summary>
    /// A byte range of an upload: Length bytes from Offset.
    /// </summary>
    public class ChunkMetadata
    {
        public long Offset { get; set; }
        public long Length { get; set; }
    }
}
