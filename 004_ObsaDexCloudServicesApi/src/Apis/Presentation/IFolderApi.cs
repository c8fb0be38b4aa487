/*
 * Folder calls for a user named by id: create a folder, optionally under a parent folder hash, and
 * read the root folder.
 */
using System.Threading.Tasks;
using ObsaDex.CloudServices.Api.Apis.Presentation.Model;

namespace ObsaDex.CloudServices.Api.Apis.Presentation
{
    public interface IFolderApi
    {
        Task<FolderDto> CreateFolderAsync(string obsaDexId, string name, string parentFolderHash = null);
        Task<FolderDto> GetRootFolderAsync(string obsaDexId);
    }
}
