namespace SharedManagedTypes.SupportedFileExtensions
{
    using System.Collections.Generic;
    using System.Linq;
    using ObsaDex.ExtensibilityFramework.Product;

    /// <summary>
    /// The file extensions that the editor imports, by category.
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
        }

        /// <summary>
        /// The extensions (with their dot, in lower case) of every category in the given flags.
        /// </summary>
        public IEnumerable<string> GetSupportedExtensions(SupportedFileExtensionFilterBuilder.DefaultSupportedFileCategories categories) =>
            ExtensionsByCategory.Where(pair => categories.HasFlag(pair.Key)).SelectMany(pair => pair.Value);
    }
}
