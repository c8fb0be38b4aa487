/*
 * Declares the bindable settings for a scope cursor effect: five values (Color, Opacity, Size,
 * Duration, ShouldShowBefore), each with a writable Is...Revertable flag and a Revert...Command,
 * plus RevertAllCommand. UpdateRevertableProperties receives PropertyType values, and bypass state
 * is reached through BypassableEffectViewModel. Unlike the target interfaces, it has neither Rings
 * nor Width.
 */
using System.Collections.Generic;
using System.Windows.Input;
using System.Windows.Media;
using WPFPropertiesPanel.Effects;
using InteropDependencies.PropertiesPanel;

namespace WPFPropertiesPanel.ViewModel.CursorEffects
{
    public interface IRightClickScopeViewModel
    {
        IBypassableEffectViewModel BypassableEffectViewModel { get; }
        Color Color { get; set; }
        /// <summary>
        /// A display flag only, with no revertable counterpart or revert command.
        /// </summary>
        bool ShouldShowColorSwatch { get; set; }
        bool IsColorRevertable { get; set; }
        double Opacity { get; set; }
        bool IsOpacityRevertable { get; set; }
        double Size { get; set; }
        bool IsSizeRevertable { get; set; }
        double Duration { get; set; }
        bool IsDurationRevertable { get; set; }
        /// <summary>
        /// Nullable, so null is possible alongside true and false.
        /// </summary>
        bool? ShouldShowBefore { get; set; }
        bool IsShouldShowBeforeRevertable { get; set; }
        ICommand RevertAllCommand { get; }
        ICommand RevertColorCommand { get; }
        ICommand RevertOpacityCommand { get; }
        ICommand RevertSizeCommand { get; }
        ICommand RevertDurationCommand { get; }
        ICommand RevertShouldShowBeforeCommand { get; }

        void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties);
    }
}
