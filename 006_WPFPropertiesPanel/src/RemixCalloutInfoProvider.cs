/*
 * Holds fixed option lists for the remix callout editor: shapes that carry text, plain shapes,
 * stroke styles and fill styles. Each list is built once by a static property initializer and
 * returned as the same instance on every read, so all callers share it. The lists are exposed only
 * as IEnumerable, and callers see entries in the order written here.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using WPFCommonFiles.DataTypes;
using WPFElementsRes.Properties;
using WPFPropertiesPanel.ViewModel;
using WPFPropertiesPanel.ViewModel.Annotations;

namespace WPFPropertiesPanel
{
    /// <summary>
    /// Tells coverage tools to skip this class.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static class RemixCalloutInfoProvider
    {
        /// <summary>
        /// Seven text-bearing shapes. Each passes null as its first argument and the same "remix"
        /// tag as its third, so only the CalloutConverter value tells the items apart.
        /// </summary>
        public static IEnumerable<CalloutShapeComboBoxItem> RemixShapesWithText { get; } = new List<CalloutShapeComboBoxItem>
        {
            new CalloutShapeComboBoxItem(null, CalloutConverter.RemixSpeechBubble1, "remix"),
            new CalloutShapeComboBoxItem(null, CalloutConverter.RemixSpeechBubble2, "remix"),
            new CalloutShapeComboBoxItem(null, CalloutConverter.RemixThoughtBubble1, "remix"),
            new CalloutShapeComboBoxItem(null, CalloutConverter.RemixThoughtBubble2, "remix"),
            new CalloutShapeComboBoxItem(null, CalloutConverter.RemixTextArrow1, "remix"),
            new CalloutShapeComboBoxItem(null, CalloutConverter.RemixTextArrow2, "remix"),
            new CalloutShapeComboBoxItem(null, CalloutConverter.RemixTextRectangle, "remix"),
        };

        /// <summary>
        /// Five plain shapes, built with the same null first argument and "remix" tag as the text
        /// shapes.
        /// </summary>
        public static IEnumerable<CalloutShapeComboBoxItem> RemixShapes { get; } = new List<CalloutShapeComboBoxItem>
        {
            new CalloutShapeComboBoxItem(null, CalloutConverter.RemixEllipse, "remix"),
            new CalloutShapeComboBoxItem(null, CalloutConverter.RemixStar, "remix"),
            new CalloutShapeComboBoxItem(null, CalloutConverter.RemixRectangle, "remix"),
            new CalloutShapeComboBoxItem(null, CalloutConverter.RemixOctagon, "remix"),
            new CalloutShapeComboBoxItem(null, CalloutConverter.RemixTriangle, "remix"),
        };

        /// <summary>
        /// Stroke styles are bare enum values with no display text, unlike the fill styles below.
        /// </summary>
        public static IEnumerable<RemixCalloutStrokeStyle> AvailableRemixCalloutStrokeStyles { get; } = new List<RemixCalloutStrokeStyle>
        {
            RemixCalloutStrokeStyle.Solid,
            RemixCalloutStrokeStyle.Dot,
            RemixCalloutStrokeStyle.Dash,
            RemixCalloutStrokeStyle.DashDot,
            RemixCalloutStrokeStyle.DashDotDot,
        };

        /// <summary>
        /// Two fill styles, each paired with a localized label from Resources so the display string
        /// can differ from the enum name.
        /// </summary>
        public static IEnumerable<RemixCalloutStyleComboBoxItem> AvailableRemixCalloutFillStyles { get; } = new List<RemixCalloutStyleComboBoxItem>
        {
            new RemixCalloutStyleComboBoxItem{Style = RemixCalloutFillStyle.Solid, DisplayString = Resources.IDS_Solid },
            new RemixCalloutStyleComboBoxItem{Style = RemixCalloutFillStyle.Gradient, DisplayString = Resources.IDS_Gradient },
        };
    }
}
