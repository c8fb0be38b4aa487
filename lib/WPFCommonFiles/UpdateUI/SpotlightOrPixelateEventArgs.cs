namespace WPFCommonFiles
{
    using System;

    /// <summary>
    /// The intensity of the selected spotlight or pixelate callout.
    /// </summary>
    public class SpotlightOrPixelateEventArgs : EventArgs
    {
        public double Intensity { get; set; }

        public bool IsIntensityRevertable { get; set; }
    }
}
