/*
 * Lists the three property identifiers for the red, green and blue channels of an annotation
 * border stroke, so callers can treat the border colour as one group.
 */
using InteropDependencies.PropertiesPanel;
using System.Collections.Generic;

namespace WPFPropertiesPanel.ViewModel.Annotations
{
    public static class AnnotationComponentData
    {
        public static IEnumerable<PropertyType> BorderColorProperties
        {
            get
            {
                // Each read builds a new list, so a caller that changes it does not affect later
                // reads.
                return new List<PropertyType>()
                {
                    PropertyType.kPropertyBorderStrokeRed,
                    PropertyType.kPropertyBorderStrokeGreen,
                    PropertyType.kPropertyBorderStrokeBlue,
                };
            }
        }
    }
}
