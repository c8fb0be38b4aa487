namespace WPFCommonFiles.DownloadAssets
{
    using System;
    using Downloads;

    /// <summary>
    /// Hands asset-store downloads to the part that imports them, and takes back how the import ended.
    /// Implemented by the editor and handed in.
    /// </summary>
    public interface IAssetStoreDownloadMediator
    {
        event EventHandler<AssetStoreDownloadBaseEventArgs> DeviceFrameDownloaded;

        void ImportFinished(Guid guid, DownloadStatus status, string fileName);
    }
}
