/*
 * Declares bindable media matte settings: an intensity, an integer Mode, revertable PropertyType
 * updates and ease-in/out updates.
 */
using System.Collections.Generic;
using WPFCommonFiles;
using WPFPropertiesPanel.Effects;
using InteropDependencies.PropertiesPanel;

namespace WPFPropertiesPanel.ViewModel.VisualEffects
{
    public interface IMediaMatteViewModel
    {
        IBypassableEffectViewModel BypassableEffectViewModel { get; }
        double Intensity { get; set; }
        int Mode { get; set; }
        void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties);
        void UpdateEaseInOutProperties(EaseInOutEventArgs args);
    }
}
