/*
 * Exposes the command that makes a preset from an effect.
 */
using System.Windows.Input;

namespace WPFPropertiesPanel.Presets
{
    public interface IPresetableEffectViewModel
    {
        ICommand MakeEffectPresetCommand { get; }
    }
}
