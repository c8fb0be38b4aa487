/*
 * Declares the bindable settings for a target cursor effect: Color, Opacity, Size, Rings, Duration
 * and ShouldShowBefore. Each value has a writable Is...Revertable flag and a Revert...Command,
 * with RevertAllCommand beside them. UpdateRevertableProperties takes PropertyType values.
 * ILeftClickTargetViewModel declares the same members.
 */
using System.Collections.Generic;
using System.Windows.Input;
using System.Windows.Media;
using WPFPropertiesPanel.Effects;
using InteropDependencies.PropertiesPanel;

namespace WPFPropertiesPanel.ViewModel.CursorEffects
{
    public interface IRightClickTargetViewModel
    {
        IBypassableEffectViewModel BypassableEffectViewModel { get; }
        Color Color { get; set; }
        /// <summary>
        /// Swatch visibility carries no revertable flag or revert command.
        /// </summary>
        bool ShouldShowColorSwatch { get; set; }
        bool IsColorRevertable { get; set; }
        double Opacity { get; set; }
        bool IsOpacityRevertable { get; set; }
        double Size { get; set; }
        bool IsSizeRevertable { get; set; }
        /// <summary>
        /// Integer count, unlike the double-valued settings around it.
        /// </summary>
        int Rings { get; set; }
        bool IsRingsRevertable { get; set; }
        double Duration { get; set; }
        bool IsDurationRevertable { get; set; }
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
