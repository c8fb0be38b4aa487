namespace ObsaDex.CloudServices.Api.Apis.Presentation.Model
{
    /// <summary>
    /// Whether the service transcribes a new media record; sent by member name.
    /// </summary>
    public enum TranscriptionOption
    {
        None,
        Automatic
    }
}
