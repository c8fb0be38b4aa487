namespace WPFCommonFiles
{
    using System;
    using InteropDependencies.Annotations;

    /// <summary>
    /// The selected keystroke callout's keys and style.
    /// </summary>
    public class KeystrokeCalloutEventArgs : EventArgs
    {
        public bool IsKeyRevertable { get; set; }

        public bool IsShapeRevertable { get; set; }

        public string Key { get; set; }

        public KeystrokeStyle KeyStyle { get; set; }
    }
}
