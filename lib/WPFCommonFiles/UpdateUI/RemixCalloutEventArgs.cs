/*
 * Carries the remix callout's shape, fill and border settings and its text flags. The fill and
 * border colours each have an indeterminate flag because Color is a struct that cannot be null.
 * AutoResizeText and AutoRotateText are nullable bools, and most settings have a revertable flag
 * beside them.
 */
namespace WPFCommonFiles
{
    using System;
    using System.Windows.Media;

    /// <summary>
    /// The selected remix callout's shape, fill, border and text flags.
    /// </summary>
    public class RemixCalloutEventArgs : EventArgs
    {
        public bool? AutoResizeText { get; set; }

        public bool AutoResizeTextRevertable { get; set; }

        public bool? AutoRotateText { get; set; }

        public Color BorderColor { get; set; }

        public bool BorderColorIsIndeterminate { get; set; }

        public double BorderOpacity { get; set; }

        public bool BorderOpacityRevertable { get; set; }

        public bool BorderRevertable { get; set; }

        public string BorderStyle { get; set; }

        public double BorderThickness { get; set; }

        public bool BorderThicknessRevertable { get; set; }

        public Color FillColor { get; set; }

        public bool FillColorIsIndeterminate { get; set; }

        public double FillOpacity { get; set; }

        public bool FillOpacityRevertable { get; set; }

        public bool FillRevertable { get; set; }

        public string FillStyle { get; set; }

        public bool HasAutoRotateText { get; set; }

        public bool IsAutoRotateRevertable { get; set; }

        public string Shape { get; set; }

        public bool ShapeRevertable { get; set; }
    }
}
