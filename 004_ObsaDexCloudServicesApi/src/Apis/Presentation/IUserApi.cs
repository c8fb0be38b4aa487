/*
 * User calls: make sure a user is provisioned, either by ObsaDex id or by email with an optional
 * display name. It also reads the profile and, through a request object, the user's groups.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ObsaDex.CloudServices.Api.Apis.Presentation.Model;

namespace ObsaDex.CloudServices.Api.Apis.Presentation
{
    public interface IUserApi
    {
        Task<bool> EnsureUserIsProvisionedByObsaDexIdAsync(string obsaDexId);
        Task<ProvisionUserResponse> EnsureUserIsProvisionedAsync(string emailAddress, string displayName = null);
        Task<PresentProfile> GetProfileAsync();
        Task<List<GroupResponse>> GetGroupsAsync(GetUserGroupsRequest getUserGroupsRequest);
    }
}
