/*
 * Media records addressed by hash. Create returns the new record; after that it can be read,
 * completed with a request, or deleted.
 */
using System.Threading.Tasks;
using ObsaDex.CloudServices.Api.Apis.Presentation.Model;

namespace ObsaDex.CloudServices.Api.Apis.Presentation
{
    public interface IMediaApi
    {
        Task<BaseMediaDto> CreateAsync(CreateMediaRequest createMediaRequest);
        Task<BaseMediaDto> GetAsync(string hash);
        Task CompleteAsync(string hash, CompleteMediaRequest completeMediaRequest);
        Task DeleteAsync(string hash);
    }
}
