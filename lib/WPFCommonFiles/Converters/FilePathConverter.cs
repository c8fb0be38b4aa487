namespace WPFCommonFiles.Converters
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Windows.Data;

    /// <summary>
    /// Makes a media's header title from its title or file path and its stream tag: the file name,
    /// followed by the stream tag in brackets when there is one. An empty title gives an empty string.
    /// </summary>
    public class FilePathConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            var title = values?.Length > 0 ? values[0] as string : null;
            if (string.IsNullOrWhiteSpace(title))
            {
                return string.Empty;
            }

            var name = title.IndexOfAny(Path.GetInvalidPathChars()) < 0 ? Path.GetFileName(title) : title;
            var streamTag = values.Length > 2 ? values[2] as string : null;
            return string.IsNullOrEmpty(streamTag) ? name : string.Format(CultureInfo.CurrentCulture, "{0} ({1})", name, streamTag);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
