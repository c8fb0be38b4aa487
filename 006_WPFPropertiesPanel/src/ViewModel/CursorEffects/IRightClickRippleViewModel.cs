/*
 * Declares the bindable settings for a ripple cursor effect: Size, Intensity, Duration and
 * ShouldShowBefore. Each has an Is...Revertable flag and its own revert command, and
 * RevertAllCommand is included. The interface has the same member set as the warp interfaces.
 * Revertable state arrives through UpdateRevertableProperties as PropertyType values.
 */
using System.Collections.Generic;
using System.Windows.Input;
using WPFPropertiesPanel.Effects;
using InteropDependencies.PropertiesPanel;

namespace WPFPropertiesPanel.ViewModel.CursorEffects
{
    public interface IRightClickRippleViewModel
    {
        IBypassableEffectViewModel BypassableEffectViewModel { get; }
        double Size { get; set; }
        bool IsSizeRevertable { get; set; }
        double Intensity { get; set; }
        bool IsIntensityRevertable { get; set; }
        double Duration { get; set; }
        bool IsDurationRevertable { get; set; }
        /// <summary>
        /// Nullable bool, allowing a third null state.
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
