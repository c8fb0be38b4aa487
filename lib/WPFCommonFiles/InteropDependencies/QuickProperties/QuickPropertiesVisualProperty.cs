namespace InteropDependencies.QuickProperties
{
    using System.Collections.Generic;
    using System.Windows;

    /// <summary>
    /// An image or video quick property: its file, size, whether it is online media, and its theme mappings.
    /// </summary>
    public class QuickPropertiesVisualProperty : BaseQuickProperty
    {
        public string Filepath { get; set; }

        public Size Dimensions { get; set; }

        public bool Online { get; set; }

        public Dictionary<string, string> ThemeMappings { get; set; }
    }
}
