/*
 * Plain settable data with no logic for the selected sketch-motion callout; most values have their
 * own Revertable flag, set independently of the value, while DrawTimeSliderMax and
 * BorderColorIsIndeterminate have none.
 */
namespace WPFCommonFiles
{
    using System;
    using System.Windows.Media;

    /// <summary>
    /// The selected sketch-motion callout's colour, thickness, draw time and flips.
    /// </summary>
    public class SketchMotionCalloutEventArgs : EventArgs
    {
        public Color BorderColor { get; set; }

        public bool BorderColorIsIndeterminate { get; set; }

        public bool BorderRevertable { get; set; }

        public double DrawTime { get; set; }

        public bool DrawTimeRevertable { get; set; }

        public double DrawTimeSliderMax { get; set; }

        /// <summary>
        /// Nullable, like FlipY, so a reader must handle null as well as true and false.
        /// </summary>
        public bool? FlipX { get; set; }

        public bool FlipXRevertable { get; set; }

        public bool? FlipY { get; set; }

        public bool FlipYRevertable { get; set; }

        public double SketchMotionThickness { get; set; }

        public bool SketchMotionThicknessRevertable { get; set; }
    }
}
