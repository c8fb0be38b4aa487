/*
 * Builds the filter string of a Windows file dialog from the checker's extensions. The first entry
 * combines every requested category with the additional extensions, and each requested category
 * then gets its own entry in enum order. Each entry is a label with its patterns in brackets, a
 * bar, then the same patterns. Entries are joined by bars.
 */
namespace SharedManagedTypes.SupportedFileExtensions
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using WPFElementsRes.Properties;

    /// <summary>
    /// Builds the filter of a file dialog: all supported files first, then one entry per category.
    /// </summary>
    public class SupportedFileExtensionFilterBuilder
    {
        private readonly SupportedFileExtensionChecker _checker;

        public SupportedFileExtensionFilterBuilder(SupportedFileExtensionChecker checker)
        {
            // The checker is the only source of category extensions, so a missing one fails here
            // rather than on the first build.
            _checker = checker ?? throw new ArgumentNullException(nameof(checker));
        }

        /// <summary>
        /// The values are powers of two so that categories combine. For example, Image | Audio is
        /// 5, and HasFlag then finds both Image and Audio in it.
        /// </summary>
        [Flags]
        public enum DefaultSupportedFileCategories
        {
            Image = 1,
            Video = 2,
            Audio = 4
        }

        /// <summary>
        /// The extensions of the given categories and the additional ones (".ext" or "ext") make
        /// the first entry; each category then has its own.
        /// </summary>
        public string BuildFileExtensionFilter(DefaultSupportedFileCategories categories, IEnumerable<string> additionalExtensions)
        {
            // An extension may come with or without its dot, so "png" becomes ".png" and later
            // "*.png". additionalExtensions must not be null: Select throws on a null source.
            var additional = additionalExtensions.Select(extension => extension.StartsWith(".") ? extension : "." + extension);
            // Only this combined entry gets the additional extensions; the per-category entries
            // below show just the checker's ones.
            var entries = new List<string> { Entry(Resources.IDS_FileFilter_AllSupported, _checker.GetSupportedExtensions(categories).Concat(additional)) };
            // Enum.GetValues lists the members in value order, so the category entries come as
            // Image, Video, Audio whatever order the flags were given in.
            foreach (DefaultSupportedFileCategories category in Enum.GetValues(typeof(DefaultSupportedFileCategories)))
            {
                if (categories.HasFlag(category))
                {
                    entries.Add(Entry(CategoryLabel(category), _checker.GetSupportedExtensions(category)));
                }
            }

            // For Audio alone and no additions, the result is the label with
            // "(*.m4a;*.mp3;*.wav;*.wma)|*.m4a;*.mp3;*.wav;*.wma", then a bar and the audio label
            // with the same patterns.
            return string.Join("|", entries);
        }

        private static string Entry(string label, IEnumerable<string> extensions)
        {
            // Distinct drops repeats, so an additional "jpg" together with Image's ".jpg" yields
            // "*.jpg" only once.
            var patterns = string.Join(";", extensions.Distinct().Select(extension => "*" + extension));
            return label + " (" + patterns + ")|" + patterns;
        }

        private static string CategoryLabel(DefaultSupportedFileCategories category)
        {
            switch (category)
            {
                case DefaultSupportedFileCategories.Image:
                    return Resources.IDS_FileFilter_Image;
                case DefaultSupportedFileCategories.Video:
                    return Resources.IDS_FileFilter_Video;
                // Audio takes this branch. The loop above only passes single members, so no other
                // value reaches it.
                default:
                    return Resources.IDS_FileFilter_Audio;
            }
        }
    }
}
