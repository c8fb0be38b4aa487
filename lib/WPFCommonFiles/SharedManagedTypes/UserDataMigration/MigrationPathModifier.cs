namespace SharedManagedTypes.UserDataMigration
{
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using EditionConstantsCS;

    /// <summary>
    /// Gives the path that the previous major version used for a path of this version: each
    /// folder named after the current major version ("20", or "20.0" and the like) is named after
    /// the previous one instead.
    /// </summary>
    public static class MigrationPathModifier
    {
        public static string ReplaceMajorVersionInPath(string path)
        {
            var current = ProductVersion.CurrMajor;
            var previous = (int.Parse(current, CultureInfo.InvariantCulture) - 1).ToString(CultureInfo.InvariantCulture);
            var separators = new[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar };
            var segments = path.Split(separators);
            var changed = segments.Select(segment =>
                segment == current || segment.StartsWith(current + ".") ? previous + segment.Substring(current.Length) : segment);
            return string.Join(Path.DirectorySeparatorChar.ToString(), changed);
        }
    }
}
