/*
 * Declares the bindable drop shadow settings: color, offset, a numeric angle, opacity and blur. A
 * quick angle is held as a Direction value with its own visibility flag. Color-picker and bypass
 * view models are exposed, and methods take revertable PropertyType values and ease-in/out data.
 */
using System.Collections.Generic;
using System.Windows.Media;
using WPFCommonControls;
using WPFCommonFiles;
using WPFCommonFiles.ViewModel;
using WPFPropertiesPanel.Effects;
using InteropDependencies.PropertiesPanel;

namespace WPFPropertiesPanel.ViewModel.VisualEffects
{
    public interface IDropShadowViewModel
    {
        IColorPickerStateViewModel ColorPickerStateViewModel { get; }
        IBypassableEffectViewModel BypassableEffectViewModel { get; }
        bool ShowDropShadowColorSwatch { get; set; }
        /// <summary>
        /// Typed as Direction, separate from the double-valued DropShadowAngle below.
        /// </summary>
        Direction QuickDropShadowAngle { get; set; }
        bool ShowQuickDropShadowAngle { get; set; }
        Color DropShadowColor { get; set; }
        double DropShadowOffset { get; set; }
        double DropShadowAngle { get; set; }
        double DropShadowOpacity { get; set; }
        double DropShadowBlur { get; set; }
        void UpdateDropShadowRevertableProperties(IEnumerable<PropertyType> revertableProperties);
        void UpdateDropShadowEaseInOutProperties(EaseInOutEventArgs args);
        /// <summary>
        /// Returns the shadow color's PropertyType values as a List.
        /// </summary>
        List<PropertyType> DropShadowColorComponents();
    }
}
