namespace InteropDependencies.QuickProperties
{
    using System.Collections.Generic;
    using InteropDependencies.Text;

    /// <summary>
    /// A text quick property: the text, its formatting and its theme mappings.
    /// </summary>
    public class QuickPropertiesTextProperty : BaseQuickProperty
    {
        public string Text { get; set; }

        public AdvancedTextProperties AdvancedTextProperties { get; set; }

        public Dictionary<string, string> ThemeMappings { get; set; }
    }
}
