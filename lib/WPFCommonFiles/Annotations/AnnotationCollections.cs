namespace WPFCommonFiles.Annotations
{
    using System.Collections.Generic;

    /// <summary>
    /// The editor's callout library as the panel offers it: the editor adds its keystroke
    /// callouts here.
    /// </summary>
    public static class AnnotationCollections
    {
        public static List<AnnotationData> KeystrokeCallouts { get; } = new List<AnnotationData>();
    }

    /// <summary>
    /// A callout of the library: its file and its callout type.
    /// </summary>
    public class AnnotationData
    {
        public string FileName { get; set; }

        public string Type { get; set; }
    }
}
