/*
 * Wraps a VariationPresets value with a localized display name. The name is computed on every read
 * by a switch over Custom, High, Medium and Low.
 */
using WPFElementsRes.Properties;

namespace WPFPropertiesPanel.ViewModel.AudioEffects
{
    public class VolumeVariation
    {
        public VolumeVariation(VariationPresets variationPreset)
        {
            VariationPreset = variationPreset;
        }

        public VariationPresets VariationPreset { get; }
        public string DisplayName => ToDisplayName();

        private string ToDisplayName()
        {
            switch (VariationPreset)
            {
                case VariationPresets.Custom:
                    return Resources.IDS_Custom;
                case VariationPresets.High:
                    return Resources.IDS_High;
                case VariationPresets.Medium:
                    return Resources.IDS_Medium;
                case VariationPresets.Low:
                    return Resources.IDS_Low;
                default:
                    // Any other preset value gives an empty label instead of throwing, so the
                    // display shows a blank entry.
                    return string.Empty;
            }
        }
    }
}
