namespace WPFCommonFiles.Zip
{
    using System.Collections.Generic;

    /// <summary>
    /// Finds archives with an entry that would be written outside the folder they are extracted to.
    /// </summary>
    public interface IZipSlipChecker
    {
        IEnumerable<string> ZipFilesContainingZipSlip(IEnumerable<string> zipFiles);
    }
}
