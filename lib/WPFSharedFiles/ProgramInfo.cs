namespace WPFSharedFiles
{
    using System;
    using System.IO;
    using EditionConstantsCS;

    /// <summary>
    /// Well-known folders of the program and of its user.
    /// </summary>
    public static class ProgramInfo
    {
        public static string GetProgramFilesPath() => Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);

        /// <summary>
        /// The product's folder in the user's documents, where recordings are saved.
        /// </summary>
        public static string GetProductDocumentsPath() =>
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), ProductVersion.ProductName);
    }
}
