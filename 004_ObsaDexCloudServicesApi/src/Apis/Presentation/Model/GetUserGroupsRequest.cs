/*
 * Immutable query for a user's groups. ObsaDexId defaults to "me", which UserApi.GetGroupsAsync
 * resolves to the caller's own id, and Take and From are optional paging values.
 */
namespace ObsaDex.CloudServices.Api.Apis.Presentation.Model
{
    public class GetUserGroupsRequest
    {
        public GetUserGroupsRequest(string obsaDexId = "me", int? take = null, string from = null)
        {
            this.ObsaDexId = obsaDexId;
            this.Take = take;
            this.From = from;
        }

        public string ObsaDexId { get; private set; }
        public int? Take { get; private set; }
        public string From { get; private set; }
    }
}
