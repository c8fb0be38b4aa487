namespace WPFCommonFiles.Interfaces
{
    /// <summary>
    /// The editor's folders, handed in by the editor.
    /// </summary>
    public interface IProgramInfoGate
    {
        string GetIdentityCachePath();

        string GetDeviceFrameFolder();

        string GetDownloadedDeviceFrameFolder();

        string GetProductLocalAppDataPath();

        string GetMediaFolderForSoundFX();
    }
}
