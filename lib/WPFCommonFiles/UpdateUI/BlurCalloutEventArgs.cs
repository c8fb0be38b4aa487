namespace WPFCommonFiles
{
    using System;

    /// <summary>
    /// The selected blur callout's intensity and inversion.
    /// </summary>
    public class BlurCalloutEventArgs : EventArgs
    {
        public double Intensity { get; set; }

        public bool IntensityRevertable { get; set; }

        public bool? InvertBlur { get; set; }

        public bool InvertBlurRevertable { get; set; }
    }
}
