namespace WPFSharedFiles
{
    using System.Globalization;
    using System.IO;

    /// <summary>
    /// Gives a path that no file or folder holds yet, by adding a number to the name when needed.
    /// </summary>
    public interface IUniqueNameCreator
    {
        /// <summary>
        /// The folder path itself when it is free, else the path with a numbered suffix. A null
        /// suffixFormat uses " ({0})", e.g. C:\Temp\trecRec (2).
        /// </summary>
        string GetUniqueDirectory(string directoryPath, string suffixFormat);

        /// <summary>
        /// The file path itself when it is free, else the name with " (n)" before the extension,
        /// e.g. Rec 01-02-21 (2).trec.
        /// </summary>
        string GetUniqueFileName(string filePath);
    }

    public class UniqueNameCreator : IUniqueNameCreator
    {
        private const string DefaultSuffixFormat = " ({0})";

        public string GetUniqueDirectory(string directoryPath, string suffixFormat) =>
            FirstFree(directoryPath.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar), string.Empty, suffixFormat);

        public string GetUniqueFileName(string filePath)
        {
            string extension = Path.GetExtension(filePath);
            return FirstFree(filePath.Substring(0, filePath.Length - extension.Length), extension, null);
        }

        private static string FirstFree(string stem, string extension, string suffixFormat)
        {
            string candidate = stem + extension;
            for (int number = 2; IsTaken(candidate); number++)
            {
                candidate = stem + string.Format(CultureInfo.InvariantCulture, suffixFormat ?? DefaultSuffixFormat, number) + extension;
            }

            return candidate;
        }

        private static bool IsTaken(string path) => File.Exists(path) || Directory.Exists(path);
    }
}
