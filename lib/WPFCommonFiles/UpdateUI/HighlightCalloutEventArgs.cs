/*
 * Carries the highlight callout's colour, alpha and invert state. A separate indeterminate flag
 * travels beside the colour because Color is a struct that cannot be null, while InvertHighlight
 * is a nullable bool.
 */
namespace WPFCommonFiles
{
    using System;
    using System.Windows.Media;

    /// <summary>
    /// The selected highlight callout's colour, opacity and inversion.
    /// </summary>
    public class HighlightCalloutEventArgs : EventArgs
    {
        public double Alpha { get; set; }

        public Color HighlightColor { get; set; }

        public bool HighlightColorIsIndeterminate { get; set; }

        public bool? InvertHighlight { get; set; }

        public bool IsAlphaRevertable { get; set; }

        public bool IsColorRevertable { get; set; }

        public bool IsInvertRevertable { get; set; }
    }
}
