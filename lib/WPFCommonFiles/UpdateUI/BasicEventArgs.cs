/*
 * Carries the selection summary in one flat payload. Flags say which kinds of object are selected
 * and which property tabs to show. The payload also holds the header's title, media type and
 * stream tag, the selected width and height, and the timeline length. Every field defaults to
 * false, zero or null, so a field the sender leaves out reads as not selected or empty.
 */
namespace WPFCommonFiles
{
    using System;
    using WPFCommonFiles.DataTypes;

    /// <summary>
    /// What is selected and the basic facts of the selected media.
    /// </summary>
    public class BasicEventArgs : EventArgs
    {
        public bool AnnotationSelected { get; set; }

        public bool AudioMediaSelected { get; set; }

        public bool CalloutSelected { get; set; }

        public bool GroupSelected { get; set; }

        public bool HasCalloutText { get; set; }

        public bool HasCaptions { get; set; }

        public MediaTypes HeaderMediaType { get; set; }

        public string HeaderStreamTag { get; set; }

        public string HeaderTitle { get; set; }

        public double Height { get; set; }

        /// <summary>
        /// The revertable flags travel apart from Width and Height, so a size can be shown while
        /// its revert state is set on its own.
        /// </summary>
        public bool MediaHeightRevertable { get; set; }

        public bool MediaWidthRevertable { get; set; }

        public bool MultipleAnnotationsSelected { get; set; }

        public bool Multiselect { get; set; }

        public bool RemixTextOnlyCallout { get; set; }

        public bool ShowAnnotationTab { get; set; }

        public bool ShowBasicCursorProperties { get; set; }

        public bool ShowBehaviorsTab { get; set; }

        public bool ShowCursorTab { get; set; }

        public bool TextOnlyCallout { get; set; }

        public long TimelineLength { get; set; }

        public bool UnsupportedMediaSelected { get; set; }

        public bool VisualMediaSelected { get; set; }

        public double Width { get; set; }
    }
}
