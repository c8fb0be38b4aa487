namespace Downloads
{
    /// <summary>
    /// How an asset-store download ended.
    /// </summary>
    public enum DownloadStatus
    {
        Success,
        FinishedWithError
    }
}
