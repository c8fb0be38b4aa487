/*
 * Finds the stroke styles and line ends that every callout style in a selection offers, by
 * intersecting the per-style lists in RemixLineData.
 */
using System.Collections.Generic;
using System.Linq;
using WPFCommonFiles.DataTypes;

namespace WPFPropertiesPanel.ViewModel.Annotations
{
    public static class RemixLineDataIntersectionResolver
    {
        /// <summary>
        /// Example: [Basic, Bold] gives {Solid, Dashed, Dotted} ∩ {Solid, Dashed, Scientific} =
        /// Solid, Dashed, in the first style's order. An empty list returns an empty list, and a
        /// style with no StrokeStyles entry throws KeyNotFoundException.
        /// </summary>
        public static IEnumerable<RemixCalloutStrokeStyle> GetAvailableRemixStrokeStyles(List<CalloutStyle> styles)
        {
            IEnumerable<RemixCalloutStrokeStyle> remixStyles = new List<RemixCalloutStrokeStyle>();
            if (styles.Count != 0)
                remixStyles = RemixLineData.StrokeStyles[styles.First()];

            // The first style is also intersected with itself, which yields a new list, so callers
            // never receive the shared static list. Intersect also drops duplicates.
            foreach (var style in styles)
                remixStyles = new List<RemixCalloutStrokeStyle>(remixStyles.Intersect(RemixLineData.StrokeStyles[style]));

            return remixStyles;
        }

        /// <summary>
        /// Same scheme for line ends: Basic with Abstract leaves BothEndsArrows, ArrowAndFlat,
        /// FlatAndFlat and UpwardAndDownwardArrows.
        /// </summary>
        public static IEnumerable<RemixLineEnds> GetAvailableRemixLineEnds(List<CalloutStyle> styles)
        {
            IEnumerable<RemixLineEnds> remixEnds = new List<RemixLineEnds>();
            if (styles.Count != 0)
                remixEnds = RemixLineData.LineEnds[styles.First()];

            foreach (var style in styles)
                remixEnds = remixEnds.Intersect(RemixLineData.LineEnds[style]).ToList();

            return remixEnds;
        }
    }
}
