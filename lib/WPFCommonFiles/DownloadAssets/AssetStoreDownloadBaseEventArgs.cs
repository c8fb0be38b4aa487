namespace WPFCommonFiles.DownloadAssets
{
    using System;

    /// <summary>
    /// A finished asset-store download: its id and the downloaded file.
    /// </summary>
    public class AssetStoreDownloadBaseEventArgs : EventArgs
    {
        public AssetStoreDownloadBaseEventArgs(Guid guid, string downloadFileName)
        {
            Guid = guid;
            DownloadFileName = downloadFileName;
        }

        public Guid Guid { get; }

        public string DownloadFileName { get; }
    }
}
