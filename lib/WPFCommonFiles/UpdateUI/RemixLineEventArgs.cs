/*
 * Carries the remix line's anchor and tail styles and its border colour, opacity, thickness and
 * style. Each of these has a revertable flag. The border colour also has an indeterminate flag,
 * since Color cannot be null.
 */
namespace WPFCommonFiles
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Media;
    using WPFCommonFiles.DataTypes;

    /// <summary>
    /// The selected remix line's style, ends and border.
    /// </summary>
    public class RemixLineEventArgs : EventArgs
    {
        public string AnchorStyle { get; set; }

        public Color BorderColor { get; set; }

        public bool BorderColorIsIndeterminate { get; set; }

        public bool BorderColorIsRevertable { get; set; }

        public double BorderOpacity { get; set; }

        public bool BorderOpacityIsRevertable { get; set; }

        public string BorderStyle { get; set; }

        public double BorderThickness { get; set; }

        public bool BorderThicknessIsRevertable { get; set; }

        public bool LineStyleIsRevertable { get; set; }

        /// <summary>
        /// Unlike the other fields, which hold one value each, Style holds a list of CalloutStyle
        /// values and is null until set.
        /// </summary>
        public List<CalloutStyle> Style { get; set; }

        public string TailStyle { get; set; }
    }
}
