/*
 * Declares the bindable colorize settings: a color with a swatch flag and an amount. Color-picker
 * and bypass view models are exposed. Separate methods take revertable PropertyType values and
 * ease-in/out data.
 */
using System.Collections.Generic;
using System.Windows.Media;
using WPFCommonFiles;
using WPFCommonFiles.ViewModel;
using WPFPropertiesPanel.Effects;
using InteropDependencies.PropertiesPanel;

namespace WPFPropertiesPanel.ViewModel.VisualEffects
{
    public interface IColorizeViewModel
    {
        IColorPickerStateViewModel ColorPickerStateViewModel { get; }
        IBypassableEffectViewModel BypassableEffectViewModel { get; }
        bool ShowColorizeColorSwatch { get; set; }
        Color ColorizeColor { get; set; }
        double ColorizeAmount { get; set; }
        void UpdateColorizeRevertableProperties(IEnumerable<PropertyType> revertableProperties);
        void UpdateColorizeEaseInOutProperties(EaseInOutEventArgs args);
        /// <summary>
        /// Returns the color's PropertyType values as a List, where the border and chroma key
        /// interfaces return an IEnumerable.
        /// </summary>
        List<PropertyType> ColorizeColorComponents();
    }
}
