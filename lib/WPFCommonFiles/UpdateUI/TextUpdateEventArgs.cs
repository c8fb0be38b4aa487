/*
 * Plain settable data with no logic; a single IsRevertable flag covers the whole set, while colour
 * and style each have their own IsIndeterminate flag that is set separately from the values it
 * qualifies.
 */
namespace WPFCommonFiles
{
    using System;
    using System.Windows.Media;
    using ObsaDex.ExtensibilityFramework.Product.DataTypes;

    /// <summary>
    /// The text formatting of the selection.
    /// </summary>
    public class TextUpdateEventArgs : EventArgs
    {
        public Color FontColor { get; set; }

        public bool FontColorIsIndeterminate { get; set; }

        public string FontFamily { get; set; }

        /// <summary>
        /// A whole number, unlike the double spacing values, so a fractional font size cannot be
        /// carried.
        /// </summary>
        public int FontSize { get; set; }

        public FontHorizontalAlignment HAlign { get; set; }

        public double HorizontalSpace { get; set; }

        public bool IsBold { get; set; }

        public bool IsItalic { get; set; }

        public bool IsRevertable { get; set; }

        public bool IsStrikethrough { get; set; }

        public bool IsUnderline { get; set; }

        public bool ShowHorizontalSpace { get; set; }

        public bool ShowVerticalSpace { get; set; }

        public bool TextStyleIsIndeterminate { get; set; }

        public FontVerticalAlignment VAlign { get; set; }

        public double VerticalSpace { get; set; }
    }
}
