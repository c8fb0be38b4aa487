namespace InteropDependencies.QuickProperties
{
    using System.Collections.Generic;
    using System.Windows.Media;
    using WPFCommonFiles.DataTypes;

    /// <summary>
    /// An arrow quick property: stroke colour, width and style, and its theme mappings.
    /// </summary>
    public class QuickPropertiesArrowProperty : BaseQuickProperty
    {
        public Color Color { get; set; }

        public double StrokeWidth { get; set; }

        public RemixCalloutStrokeStyle Style { get; set; }

        public Dictionary<string, string> ThemeMappings { get; set; }
    }
}
