/*
 * Declares the bindable color adjustment values: brightness, contrast and saturation, plus bypass
 * state. Ease-in/out data arrives as EaseInOutEventArgs, and revertable state arrives as
 * PropertyType values.
 */
using System.Collections.Generic;
using WPFCommonFiles;
using WPFPropertiesPanel.Effects;
using InteropDependencies.PropertiesPanel;

namespace WPFPropertiesPanel.ViewModel.VisualEffects
{
    public interface IColorAdjustmentViewModel
    {
        IBypassableEffectViewModel BypassableEffectViewModel { get; }
        double ColorAdjustmentBrightness { get; set; }
        double ColorAdjustmentContrast { get; set; }
        double ColorAdjustmentSaturation { get; set; }

        /// <summary>
        /// Takes the ease-in/out data for this effect as EaseInOutEventArgs.
        /// </summary>
        void UpdateColorAdjustmentEaseInOutProperties(EaseInOutEventArgs args);
        void UpdateColorAdjustmentRevertableProperties(IEnumerable<PropertyType> properties);
    }
}
