namespace WPFCommonFiles.Interfaces
{
    /// <summary>
    /// The editor's OAuth2 client credentials for the account service, handed in by the editor.
    /// </summary>
    public interface ICloudIdentifiersGate
    {
        string GetClientID();

        string GetClientSecret();
    }
}
