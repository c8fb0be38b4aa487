/*
 * Reads the service instance's information; it is the only API the factory builds without a token
 * provider.
 */
using System.Threading.Tasks;

namespace ObsaDex.CloudServices.Api.Apis.Presentation
{
    public interface IInstanceInformationApi
    {
        Task<InstanceInformation> GetInstanceInformationAsync();
    }
}
