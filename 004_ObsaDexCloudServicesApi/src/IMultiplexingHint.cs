namespace ObsaDex.CloudServices.Api
{
    /// <summary>
    /// A request header (name and value) that tells the cloud services which client or client
    /// group a request belongs to.
    /// </summary>
    public interface IMultiplexingHint
    {
        string GetName();
        string GetValue();
    }
}
