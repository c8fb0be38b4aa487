namespace ObsaDex.CloudServices.Api.Apis.Upload
{
    /// <summary>
    /// Outcome of one item of a batch query; read from its name ("Ok").
    /// </summary>
    public enum BatchItemResultStatusEnum
    {
        Ok,
        NotFound,
        Forbidden
    }
}
