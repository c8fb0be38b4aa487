namespace WPFCommonFiles.DataTypes
{
    /// <summary>
    /// The kind of media the panel header names.
    /// </summary>
    public enum MediaTypes
    {
        MASK
    }
}
