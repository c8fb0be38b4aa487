/*
 * Static lookup tables for remix callout lines. They define which colour and style property types
 * belong to a line, and which line-end and stroke-style choices each CalloutStyle offers.
 * RemixLineDataIntersectionResolver reads LineEnds and StrokeStyles by style key and intersects
 * their lists. Each table is built once by a static initializer and handed out as a shared
 * instance.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using InteropDependencies.PropertiesPanel;
using WPFCommonFiles.DataTypes;

namespace WPFPropertiesPanel.ViewModel.Annotations
{
    [ExcludeFromCodeCoverage]
    public static class RemixLineData
    {
        public static IEnumerable<PropertyType> ColorPropertyTypes { get; } = new List<PropertyType>
        {
            PropertyType.CallToActionArrowColor, PropertyType.CallToActionBorderColor, PropertyType.CallToActionBackgroundColor
        };

        /// <summary>
        /// CALLOUT_STROKE_STYLE is the same property type that RemixCalloutViewModel sends when the
        /// callout stroke style changes.
        /// </summary>
        public static IEnumerable<PropertyType> StylePropertyTypes { get; } = new List<PropertyType>
        {
            PropertyType.CallToActionLineEnds, PropertyType.CallToActionArrowHeadStyle, PropertyType.CALLOUT_STROKE_STYLE
        };

        /// <summary>
        /// Static initializers run in textual order, so every list must stay above the dictionary
        /// that references it. Moved below it, the dictionary would store null for that style.
        /// </summary>
        private static IEnumerable<RemixLineEnds> _urbanLineEnds { get; } = new List<RemixLineEnds> 
        { 
            RemixLineEnds.BothEndsArrows, RemixLineEnds.ArrowAndFlat, RemixLineEnds.FlatAndFlat, 
            RemixLineEnds.ArrowAndCircle, RemixLineEnds.CircleAndCircle 
        };
        private static IEnumerable<RemixLineEnds> _basicLineEnds = new List<RemixLineEnds>
        { 
            RemixLineEnds.BothEndsArrows, RemixLineEnds.ArrowAndFlat, RemixLineEnds.FlatAndFlat,
            RemixLineEnds.ArrowAndCircle, RemixLineEnds.UpwardAndDownwardArrows 
        };
        private static IEnumerable<RemixLineEnds> _abstractLineEnds { get; } = new List<RemixLineEnds> 
        { 
            RemixLineEnds.BothEndsArrows, RemixLineEnds.ArrowAndFlat, RemixLineEnds.FlatAndFlat,
            RemixLineEnds.UpwardAndDownwardArrows, RemixLineEnds.UpwardAndDownwardThinArrows 
        };
        private static IEnumerable<RemixLineEnds> _boldLineEnds = new List<RemixLineEnds>
        { 
            RemixLineEnds.BothEndsArrows, RemixLineEnds.ArrowAndFlat, 
            RemixLineEnds.FlatAndFlat, RemixLineEnds.DoubleBarredEnds 
        };

        /// <summary>
        /// The keys are Basic, Urban, Bold and Abstract. Indexing with any other style, as the
        /// resolver does, throws KeyNotFoundException.
        /// </summary>
        public static Dictionary<CalloutStyle, IEnumerable<RemixLineEnds>> LineEnds { get; } = new Dictionary<CalloutStyle, IEnumerable<RemixLineEnds>>
        {
            [CalloutStyle.Basic] = _basicLineEnds, 
            [CalloutStyle.Urban] = _urbanLineEnds,
            [CalloutStyle.Bold] = _boldLineEnds,
            [CalloutStyle.Abstract] = _abstractLineEnds,
        };

        /// <summary>
        /// One instance is shared by Basic, Simple and Urban in StrokeStyles, so those three offer
        /// the same strokes.
        /// </summary>
        public static IEnumerable<RemixCalloutStrokeStyle> RemixDefaultLineStyles { get; } = new List<RemixCalloutStrokeStyle>
        {
            RemixCalloutStrokeStyle.SolidStroke, RemixCalloutStrokeStyle.DashedStroke, RemixCalloutStrokeStyle.DottedStroke
        };
        
        /// <summary>
        /// Bold and Abstract keep Solid and Dashed but replace Dotted with their own third stroke.
        /// </summary>
        private static IEnumerable<RemixCalloutStrokeStyle> _boldLineStyles = new List<RemixCalloutStrokeStyle>
        {
            RemixCalloutStrokeStyle.SolidStroke, RemixCalloutStrokeStyle.DashedStroke, RemixCalloutStrokeStyle.ScientificStroke
        };

        private static IEnumerable<RemixCalloutStrokeStyle> _abstractLineStyles = new List<RemixCalloutStrokeStyle>
        {
            RemixCalloutStrokeStyle.SolidStroke, RemixCalloutStrokeStyle.DashedStroke, RemixCalloutStrokeStyle.CartoonStroke
        };

        /// <summary>
        /// This map also has a Simple key, which LineEnds does not have.
        /// </summary>
        public static Dictionary<CalloutStyle, IEnumerable<RemixCalloutStrokeStyle>> StrokeStyles { get; } = new Dictionary<CalloutStyle, IEnumerable<RemixCalloutStrokeStyle>>
        {
            [CalloutStyle.Basic] = RemixDefaultLineStyles, 
            [CalloutStyle.Simple] = RemixDefaultLineStyles,
            [CalloutStyle.Urban] = RemixDefaultLineStyles,
            [CalloutStyle.Bold] = _boldLineStyles,
            [CalloutStyle.Abstract] = _abstractLineStyles,
        };
    }
}
