namespace ObsaDex.CloudServices.Api
{
    /// <summary>
    /// Where the presentation APIs live; relative API paths are resolved against BaseUrl.
    /// </summary>
    public class ApiConfig
    {
        public string BaseUrl { get; set; }
    }
}
