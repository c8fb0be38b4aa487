/*
 * Declares the bindable warp settings: Size, Intensity, Duration and ShouldShowBefore. Each has an
 * Is...Revertable flag and a revert command, and RevertAllCommand is included.
 * UpdateRevertableProperties takes PropertyType values. The member set matches
 * ILeftClickWarpViewModel exactly.
 */
using System.Collections.Generic;
using System.Windows.Input;
using WPFPropertiesPanel.Effects;
using InteropDependencies.PropertiesPanel;

namespace WPFPropertiesPanel.ViewModel.CursorEffects
{
    public interface IRightClickWarpViewModel
    {
        IBypassableEffectViewModel BypassableEffectViewModel { get; }
        double Size { get; set; }
        bool IsSizeRevertable { get; set; }
        double Intensity { get; set; }
        bool IsIntensityRevertable { get; set; }
        double Duration { get; set; }
        bool IsDurationRevertable { get; set; }
        /// <summary>
        /// Nullable bool, so null is a valid value.
        /// </summary>
        bool? ShouldShowBefore { get; set; }
        bool IsShouldShowBeforeRevertable { get; set; }
        ICommand RevertAllCommand { get; }
        ICommand RevertSizeCommand { get; }
        ICommand RevertIntensityCommand { get; }
        ICommand RevertDurationCommand { get; }
        ICommand RevertShouldShowBeforeCommand { get; }

        void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties);
    }
}
