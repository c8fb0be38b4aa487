namespace WPFCommonFiles
{
    using System;
    using System.Collections.Generic;
    using WPFCommonFiles.DataTypes;

    /// <summary>
    /// The project's markers, which a hotspot can jump to.
    /// </summary>
    public class MarkersEventArgs : EventArgs
    {
        public List<Marker> Markers { get; set; }
    }
}
