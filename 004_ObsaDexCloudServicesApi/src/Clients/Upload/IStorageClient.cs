using System.Threading.Tasks;
using ObsaDex.CloudServices.Api.Apis.Upload;

namespace ObsaDex.CloudServices.Api.Clients.Upload
{
    /// <summary>
    /// The storage service's upload: a new upload gives the file id and the address that its
    /// bytes are PUT to in ranges (Content-Range); completing it checks that every range arrived.
    /// </summary>
    public interface IStorageClient
    {
        IMultiplexingHint MultiplexingHint { get; set; }

        Task<NewResult> CreateUploadAsync(NewUploadDetails uploadDetails);

        /// <summary>
        /// Throws MissingChunksException, listing the ranges, when some bytes have not arrived.
        /// </summary>
        Task<MetadataResponse> CompleteUploadAsync(string fileId);
    }
}
