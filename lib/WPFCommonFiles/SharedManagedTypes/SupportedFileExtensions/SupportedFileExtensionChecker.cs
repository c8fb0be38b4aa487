namespace SharedManagedTypes.SupportedFileExtensions
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using ObsaDex.ExtensibilityFramework.Product;

    /// <summary>
    /// The file extensions that the editor imports, by category, and whether a file has one of
    /// them.
    /// </summary>
    public class SupportedFileExtensionChecker
    {
        private static readonly Dictionary<SupportedFileExtensionFilterBuilder.DefaultSupportedFileCategories, string[]> ExtensionsByCategory =
            new Dictionary<SupportedFileExtensionFilterBuilder.DefaultSupportedFileCategories, string[]>
            {
                { SupportedFileExtensionFilterBuilder.DefaultSupportedFileCategories.Image, new[] { ".bmp", ".gif", ".jpg", ".jpeg", ".png", ".tif", ".tiff" } },
                { SupportedFileExtensionFilterBuilder.DefaultSupportedFileCategories.Video, new[] { ".avi", ".m4v", ".mov", ".mp4", ".mpeg", ".mpg", ".wmv" } },
                { SupportedFileExtensionFilterBuilder.DefaultSupportedFileCategories.Audio, new[] { ".m4a", ".mp3", ".wav", ".wma" } }
            };

        /// <summary>
        /// Takes the host's feature switches; no extension in the table above is switched.
        /// </summary>
        public SupportedFileExtensionChecker(IFeatureSwitchAppContext featureSwitchAppContext)
        {
            if (featureSwitchAppContext == null)
            {
                throw new ArgumentNullException(nameof(featureSwitchAppContext));
            }
        }

        /// <summary>
        /// The extensions (with their dot, in lower case) of every category in the given flags.
        /// </summary>
        public IEnumerable<string> GetSupportedExtensions(SupportedFileExtensionFilterBuilder.DefaultSupportedFileCategories categories) =>
            ExtensionsByCategory.Where(pair => categories.HasFlag(pair.Key)).SelectMany(pair => pair.Value);

        public bool IsSupported(string filePath, SupportedFileExtensionFilterBuilder.DefaultSupportedFileCategories categories) =>
            GetSupportedExtensions(categories).Contains(System.IO.Path.GetExtension(filePath ?? string.Empty).ToLowerInvariant());
    }
}
