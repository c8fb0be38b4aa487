/*
 * Group calls: list a group's members, add or remove a media item by its hash, and add a member by
 * email with a role.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ObsaDex.CloudServices.Api.Apis.Presentation.Model;

namespace ObsaDex.CloudServices.Api.Apis.Presentation
{
    public interface IGroupApi
    {
        Task<List<GroupMember>> GetGroupMembersAsync(string groupId);
        Task AddMediaToGroupAsync(string hash, string groupId);
        Task RemoveMediaFromGroupAsync(string hash, string groupId);
        Task AddMemberToGroupAsync(string memberEmail, string role, string groupId);
    }
}
