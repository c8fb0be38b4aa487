/*
 * Wraps a RampPosition for list display, pairing it with a localized label and an integer code.
 * Both are computed from the stored position on every read.
 */
using WPFElementsRes.Properties;

namespace WPFPropertiesPanel.ViewModel.AudioEffects
{
    public class RampPositionItem
    {
        public RampPositionItem(RampPosition position)
        {
            Position = position;
        }

        public RampPosition Position { get; }
        public string DisplayName => ToDisplayName();
        public int RampValue => ToValue();

        private string ToDisplayName()
        {
            switch (Position)
            {
                case RampPosition.Outside:
                    return Resources.IDS_EmphasizeEffect_RampOutside;
                case RampPosition.Span:
                    return Resources.IDS_EmphasizeEffect_RampSpan;
                case RampPosition.Inside:
                    return Resources.IDS_EmphasizeEffect_RampInside;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Outside, Span and Inside map to 0, 1 and 2.
        /// </summary>
        private int ToValue()
        {
            switch (Position)
            {
                case RampPosition.Outside:
                    return 0;
                case RampPosition.Span:
                    return 1;
                case RampPosition.Inside:
                    return 2;
                default:
                    // An unrecognised position falls back to 1, the same code as Span, while its
                    // label is empty.
                    return 1;
            }
        }
    }
}
