/*
 * Declares the bindable border settings: a color with a swatch-visibility flag and a thickness. A
 * color-picker state and a bypass view model are exposed alongside them. Revertable state is
 * passed as PropertyType values.
 */
using System.Collections.Generic;
using System.Windows.Media;
using WPFCommonFiles.ViewModel;
using WPFPropertiesPanel.Effects;
using InteropDependencies.PropertiesPanel;

namespace WPFPropertiesPanel.ViewModel.VisualEffects
{
    public interface IBorderViewModel
    {
        IColorPickerStateViewModel ColorPickerStateViewModel { get; }
        IBypassableEffectViewModel BypassableEffectViewModel { get; }
        bool ShowBorderColorSwatch { get; set; }
        Color BorderColor { get; set; }
        double BorderThickness { get; set; }
        void UpdateBorderRevertableProperties(IEnumerable<PropertyType> revertableProperties);
        /// <summary>
        /// Returns the PropertyType values for the border color, as an enumerable.
        /// </summary>
        IEnumerable<PropertyType> BorderColorComponents();
    }
}
