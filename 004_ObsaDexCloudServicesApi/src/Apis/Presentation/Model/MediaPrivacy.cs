namespace ObsaDex.CloudServices.Api.Apis.Presentation.Model
{
    /// <summary>
    /// Who may see a media record; sent to the service by member name.
    /// </summary>
    public enum MediaPrivacy
    {
        Private,
        Public
    }
}
