/*
 * Declares the bindable settings for a ring-style cursor effect: Color, Opacity, Size, Width,
 * Duration and ShouldShowBefore. Each has a writable Is...Revertable flag and a Revert...Command,
 * plus RevertAllCommand and an UpdateRevertableProperties method fed with PropertyType values. Its
 * shape matches the target interfaces, except that Width, a double, takes the place of the integer
 * Rings.
 */
using System.Collections.Generic;
using System.Windows.Input;
using System.Windows.Media;
using WPFPropertiesPanel.Effects;
using InteropDependencies.PropertiesPanel;

namespace WPFPropertiesPanel.ViewModel.CursorEffects
{
    public interface IRightClickRingsViewModel
    {
        IBypassableEffectViewModel BypassableEffectViewModel { get; }
        Color Color { get; set; }
        /// <summary>
        /// Swatch visibility has no revertable flag or revert command.
        /// </summary>
        bool ShouldShowColorSwatch { get; set; }
        bool IsColorRevertable { get; set; }
        double Opacity { get; set; }
        bool IsOpacityRevertable { get; set; }
        double Size { get; set; }
        bool IsSizeRevertable { get; set; }
        double Width { get; set; }
        bool IsWidthRevertable { get; set; }
        double Duration { get; set; }
        bool IsDurationRevertable { get; set; }
        /// <summary>
        /// Nullable, so it can hold null besides true and false.
        /// </summary>
        bool? ShouldShowBefore { get; set; }
        bool IsShouldShowBeforeRevertable { get; set; }
        ICommand RevertAllCommand { get; }
        ICommand RevertColorCommand { get; }
        ICommand RevertOpacityCommand { get; }
        ICommand RevertSizeCommand { get; }
        ICommand RevertWidthCommand { get; }
        ICommand RevertDurationCommand { get; }
        ICommand RevertShouldShowBeforeCommand { get; }

        void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties);
    }
}
