namespace WPFCommonFiles
{
    using System;

    /// <summary>
    /// Values of the selected visual effects that are not plain numbers.
    /// </summary>
    public class VisualEffectEventArgs : EventArgs
    {
        public bool? ChromaKeyInvert { get; set; }

        public long ClipSpeedOriginalDurationFrames { get; set; }

        public double ClipSpeedValue { get; set; }

        public string LastDeviceFrameName { get; set; }

        public long MediaDurationFrames { get; set; }
    }
}
