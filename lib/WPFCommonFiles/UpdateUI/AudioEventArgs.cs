namespace WPFCommonFiles
{
    using System;

    /// <summary>
    /// The selected media's volume and mix to mono.
    /// </summary>
    public class AudioEventArgs : EventArgs
    {
        public bool CanMixToMono { get; set; }

        public double Gain { get; set; }

        public bool? MixToMonoApplied { get; set; }
    }
}
