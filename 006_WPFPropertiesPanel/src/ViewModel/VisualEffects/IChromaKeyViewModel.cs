/*
 * Declares the bindable chroma key settings: a color with a swatch flag, plus tolerance, softness,
 * hue, defringe and a nullable invert flag. There are no per-value revertable flags here; the
 * revertable state arrives as PropertyType values through UpdateChromaKeyRevertableProperties.
 */
using System.Collections.Generic;
using System.Windows.Media;
using WPFCommonFiles.ViewModel;
using WPFPropertiesPanel.Effects;
using InteropDependencies.PropertiesPanel;

namespace WPFPropertiesPanel.ViewModel.VisualEffects
{
    public interface IChromaKeyViewModel
    {
        IColorPickerStateViewModel ColorPickerStateViewModel { get; }
        IBypassableEffectViewModel BypassableEffectViewModel { get; }
        bool ShowChromaKeyColorSwatch { get; set; }
        Color ChromaKeyColor { get; set; }
        double ChromaKeyTolerance { get; set; }
        double ChromaKeySoftness { get; set; }
        double ChromaKeyHue { get; set; }
        double ChromaKeyDefringe { get; set; }
        /// <summary>
        /// Nullable, so invert can be null as well as true or false.
        /// </summary>
        bool? ChromaKeyInvert { get; set; }
        IEnumerable<PropertyType> ChromaKeyColorComponents();
        void UpdateChromaKeyRevertableProperties(IEnumerable<PropertyType> revertableProperties);
    }
}
