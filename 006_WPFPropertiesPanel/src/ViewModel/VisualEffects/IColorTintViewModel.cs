/*
 * Declares the bindable color tint settings: light and dark tone colors, each with its own
 * swatch-visibility flag, plus intensity and desaturate amounts. Bypass state is exposed, and
 * separate methods take revertable state and ease-in/out data.
 */
using System.Collections.Generic;
using System.Windows.Media;
using WPFCommonFiles;
using WPFPropertiesPanel.Effects;
using InteropDependencies.PropertiesPanel;

namespace WPFPropertiesPanel.ViewModel.VisualEffects
{
    public interface IColorTintViewModel
    {
        IBypassableEffectViewModel BypassableEffectViewModel { get; }
        bool ShowLightToneColorSwatch { get; set; }
        bool ShowDarkToneColorSwatch { get; set; }
        Color LightToneColor { get; set; }
        Color DarkToneColor { get; set; }
        double Intensity { get; set; }
        double Desaturate { get; set; }
        /// <summary>
        /// Takes a List rather than an IEnumerable, so callers must pass a List instance.
        /// </summary>
        void UpdateColorTintRevertableProperties(List<PropertyType> revertableProperties);
        void UpdateEaseInOutProperties(EaseInOutEventArgs args);
    }
}
