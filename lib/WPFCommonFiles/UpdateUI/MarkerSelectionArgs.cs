/*
 * Pairs a flag for whether markers are selected with the list of them. The list is null until the
 * sender sets it.
 */
namespace WPFCommonFiles
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// The selected markers.
    /// </summary>
    public class MarkerSelectionArgs : EventArgs
    {
        public bool MarkerSelected { get; set; }

        public List<MarkerSelectionItem> MarkersSelected { get; set; }
    }
}
