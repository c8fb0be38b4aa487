/*
 * Carries one ease-in time and one ease-out time per effect as plain doubles. The type holds no
 * unit or range, so readers take the values exactly as the sender gives them.
 */
namespace WPFCommonFiles
{
    using System;

    /// <summary>
    /// The ease-in and ease-out times of the selected visual and cursor effects.
    /// </summary>
    public class EaseInOutEventArgs : EventArgs
    {
        public double ColorAdjustmentEaseIn { get; set; }

        public double ColorAdjustmentEaseOut { get; set; }

        public double ColorTintEaseIn { get; set; }

        public double ColorTintEaseOut { get; set; }

        public double ColorizeEaseIn { get; set; }

        public double ColorizeEaseOut { get; set; }

        public double CursorHighlightEaseIn { get; set; }

        public double CursorHighlightEaseOut { get; set; }

        public double CursorMagnifyEaseIn { get; set; }

        public double CursorMagnifyEaseOut { get; set; }

        public double CursorSpotlightEaseIn { get; set; }

        public double CursorSpotlightEaseOut { get; set; }

        /// <summary>
        /// Drop shadow is the only effect whose ease-in and ease-out times come with revertable
        /// flags; the other pairs carry none.
        /// </summary>
        public double DropShadowEaseIn { get; set; }

        public bool DropShadowEaseInRevertable { get; set; }

        public double DropShadowEaseOut { get; set; }

        public bool DropShadowEaseOutRevertable { get; set; }

        public double GlowEaseIn { get; set; }

        public double GlowEaseOut { get; set; }

        public double MediaMatteEaseIn { get; set; }

        public double MediaMatteEaseOut { get; set; }
    }
}
