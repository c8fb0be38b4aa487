/*
 * Declares the bindable rounded corner settings: one shared radius and a flag for each of the four
 * corners. Bypass state is exposed, and revertable state is passed as PropertyType values.
 */
using System.Collections.Generic;
using WPFPropertiesPanel.Effects;
using InteropDependencies.PropertiesPanel;

namespace WPFPropertiesPanel.ViewModel.VisualEffects
{
    public interface IRoundedCornersViewModel
    {
        IBypassableEffectViewModel BypassableEffectViewModel { get; }
        double CornerRoundingRadius { get; set; }
        bool CornerRoundingTopLeft { get; set; }
        bool CornerRoundingTopRight { get; set; }
        bool CornerRoundingBottomLeft { get; set; }
        bool CornerRoundingBottomRight { get; set; }
        void UpdateRoundedCornersRevertableProperties(IEnumerable<PropertyType> revertableProperties);
    }
}
