/*
 * Declares the bindable settings for a click sound: a read-only ClickSounds list, a FileName
 * string and a Volume, each value with a revertable flag and a revert command. RevertAllCommand
 * and PreviewCommand are included. PreviewCommand has no revertable flag.
 */
using System.Collections.Generic;
using System.Windows.Input;
using WPFPropertiesPanel.Effects;
using InteropDependencies.PropertiesPanel;

namespace WPFPropertiesPanel.ViewModel.CursorEffects
{
    public interface IRightClickSoundViewModel
    {
        IBypassableEffectViewModel BypassableEffectViewModel { get; }
        /// <summary>
        /// Read-only sequence of ClickSound items; the interface gives no setter for replacing it.
        /// </summary>
        IEnumerable<ClickSound> ClickSounds { get; }
        string FileName { get; set; }
        bool IsFileNameRevertable { get; set; }
        double Volume { get; set; }
        bool IsVolumeRevertable { get; set; }
        ICommand RevertAllCommand { get; }
        ICommand RevertFileNameCommand { get; }
        ICommand RevertVolumeCommand { get; }
        ICommand PreviewCommand { get; }

        void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties);
    }
}
