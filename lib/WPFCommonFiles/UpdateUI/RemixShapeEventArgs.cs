/*
 * Carries the remix shape's shape name and its fill and border settings. The fill and border
 * colours each have an indeterminate flag because Color is a struct that cannot be null.
 * Revertable flags sit beside the shape, the fill, the fill opacity, the border, and the border
 * opacity and thickness.
 */
namespace WPFCommonFiles
{
    using System;
    using System.Windows.Media;

    /// <summary>
    /// The selected remix shape's fill and border.
    /// </summary>
    public class RemixShapeEventArgs : EventArgs
    {
        public Color BorderColor { get; set; }

        public bool BorderColorIsIndeterminate { get; set; }

        public double BorderOpacity { get; set; }

        public string BorderStyle { get; set; }

        public double BorderThickness { get; set; }

        public Color FillColor { get; set; }

        public bool FillColorIsIndeterminate { get; set; }

        public double FillOpacity { get; set; }

        public bool FillRevertable { get; set; }

        public string FillStyle { get; set; }

        public bool IsBorderOpacityRevertable { get; set; }

        public bool IsBorderRevertable { get; set; }

        public bool IsBorderThicknessRevertable { get; set; }

        public bool IsFillOpacityRevertable { get; set; }

        public bool IsShapeRevertable { get; set; }

        public string Shape { get; set; }
    }
}
