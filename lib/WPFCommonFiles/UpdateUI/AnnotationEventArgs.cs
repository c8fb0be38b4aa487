/*
 * Gathers the property blocks of each callout kind into one event payload. Each property has its
 * own event-args type. A block the sender does not set stays null, so readers check it before use.
 */
namespace WPFCommonFiles
{
    using System;
    using WPFCommonFiles.DataTypes;

    /// <summary>
    /// The selected callouts' properties, one block per callout kind.
    /// </summary>
    public class AnnotationEventArgs : EventArgs
    {
        public BlurCalloutEventArgs BlurCalloutArgs { get; set; }

        public HighlightCalloutEventArgs HighlightCalloutArgs { get; set; }

        public KeystrokeCalloutEventArgs KeystrokeCalloutArgs { get; set; }

        public RemixCalloutEventArgs RemixCalloutArgs { get; set; }

        public RemixLineEventArgs RemixLineArgs { get; set; }

        public RemixShapeEventArgs RemixShapeArgs { get; set; }

        public SketchMotionCalloutEventArgs SketchMotionCalloutArgs { get; set; }

        public SpotlightOrPixelateEventArgs SpotlightOrPixelateCalloutArgs { get; set; }

        public TextUpdateEventArgs TextUpdateArgs { get; set; }
    }
}
