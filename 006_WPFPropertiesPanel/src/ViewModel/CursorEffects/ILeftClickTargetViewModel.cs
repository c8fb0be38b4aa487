/*
 * Declares the bindable settings for a cursor effect: six values (Color, Opacity, Size, Rings,
 * Duration, ShouldShowBefore). Each value has its own writable Is...Revertable flag and a
 * Revert...Command, and RevertAllCommand is added alongside them. UpdateRevertableProperties takes
 * the revertable state as PropertyType values, and bypass state sits behind
 * BypassableEffectViewModel. IRightClickTargetViewModel declares the same members.
 */
using System.Collections.Generic;
using System.Windows.Input;
using System.Windows.Media;
using WPFPropertiesPanel.Effects;
using InteropDependencies.PropertiesPanel;

namespace WPFPropertiesPanel.ViewModel.CursorEffects
{
    public interface ILeftClickTargetViewModel
    {
        IBypassableEffectViewModel BypassableEffectViewModel { get; }
        Color Color { get; set; }
        /// <summary>
        /// Swatch visibility is a plain flag, with no revertable flag or revert command of its own.
        /// </summary>
        bool ShouldShowColorSwatch { get; set; }
        bool IsColorRevertable { get; set; }
        double Opacity { get; set; }
        bool IsOpacityRevertable { get; set; }
        double Size { get; set; }
        bool IsSizeRevertable { get; set; }
        int Rings { get; set; }
        bool IsRingsRevertable { get; set; }
        double Duration { get; set; }
        bool IsDurationRevertable { get; set; }
        /// <summary>
        /// Nullable, so besides true and false it can hold null as a third state.
        /// </summary>
        bool? ShouldShowBefore { get; set; }
        bool IsShouldShowBeforeRevertable { get; set; }
        ICommand RevertAllCommand { get; }
        ICommand RevertColorCommand { get; }
        ICommand RevertOpacityCommand { get; }
        ICommand RevertSizeCommand { get; }
        ICommand RevertRingsCommand { get; }
        ICommand RevertDurationCommand { get; }
        ICommand RevertShouldShowBeforeCommand { get; }

        void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties);
    }
}
