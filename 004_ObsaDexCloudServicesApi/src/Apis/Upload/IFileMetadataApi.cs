/*
 * Reads and writes the metadata of stored files by id, singly or in batches, and can update a
 * file's metadata from the XMP named by xmpId.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ObsaDex.CloudServices.Api.Apis.Upload
{
    public interface IFileMetadataApi
    {
        Task<MetadataResponse> GetAsync(string id);
        Task<List<MetadataResponse>> GetAsync(IEnumerable<string> ids);
        Task SetAsync(string id, MetadataEntry metadata);
        Task SetAsync(string id, IEnumerable<MetadataEntry> metadata);
        Task UpdateFromXmpAsync(string id, string xmpId);
    }
}
