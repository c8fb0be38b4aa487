namespace InteropDependencies.QuickProperties
{
    using System.Collections.Generic;
    using System.Windows.Media;

    /// <summary>
    /// A callout quick property: shape file, fill and outline, and its theme mappings.
    /// </summary>
    public class QuickPropertiesCalloutProperty : BaseQuickProperty
    {
        public Color Color { get; set; }

        public string Shape { get; set; }

        public Color OutlineColor { get; set; }

        public bool HasFill { get; set; }

        public bool HasOutline { get; set; }

        public Dictionary<string, string> ThemeMappings { get; set; }
    }
}
