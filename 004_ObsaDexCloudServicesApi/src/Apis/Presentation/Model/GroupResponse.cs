/*
 * A group as returned by UserApi.GetGroupsAsync: its id and name, plus member and video entries as
 * plain strings.
 */
namespace ObsaDex.CloudServices.Api.Apis.Presentation.Model
{
    using System.Collections.Generic;

    public class GroupResponse
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public List<string> Members { get; set; }
        public List<string> Videos { get; set; }
    }
}
