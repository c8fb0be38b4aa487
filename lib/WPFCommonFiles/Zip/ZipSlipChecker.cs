namespace WPFCommonFiles.Zip
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.IO.Compression;
    using System.Linq;

    /// <summary>
    /// Resolves each entry's name under a folder and reports the archives where a name leaves it
    /// (a rooted name, or ".." that climbs above it).
    /// </summary>
    public class ZipSlipChecker : IZipSlipChecker
    {
        public IEnumerable<string> ZipFilesContainingZipSlip(IEnumerable<string> zipFiles) =>
            zipFiles.Where(ContainsZipSlip).ToList();

        private static bool ContainsZipSlip(string zipFile)
        {
            var folder = Path.GetFullPath(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())) + Path.DirectorySeparatorChar;
            using (var archive = ZipFile.OpenRead(zipFile))
            {
                return archive.Entries.Any(entry =>
                    !Path.GetFullPath(Path.Combine(folder, entry.FullName)).StartsWith(folder, StringComparison.OrdinalIgnoreCase));
            }
        }
    }
}
