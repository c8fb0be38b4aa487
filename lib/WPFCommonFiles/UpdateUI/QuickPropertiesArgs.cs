namespace WPFCommonFiles
{
    using System;
    using System.Collections.Generic;
    using InteropDependencies.QuickProperties;

    /// <summary>
    /// The quick properties of the selected media.
    /// </summary>
    public class QuickPropertiesArgs : EventArgs
    {
        public bool MediaWithQuickPropertiesSelected { get; set; }

        public bool MultipleQuickPropertyMediaSelected { get; set; }

        public IEnumerable<BaseQuickProperty> QuickProperties { get; set; }
    }
}
