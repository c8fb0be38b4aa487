/*
 * Contract for the left click sound section. It offers a list of available click sounds, a chosen
 * file name and a volume, each with a revertable flag and revert command. It also has
 * RevertAllCommand and a preview command.
 */
using System.Collections.Generic;
using System.Windows.Input;
using WPFPropertiesPanel.Effects;
using InteropDependencies.PropertiesPanel;

namespace WPFPropertiesPanel.ViewModel.CursorEffects
{
	public interface ILeftClickSoundViewModel
	{
		IBypassableEffectViewModel BypassableEffectViewModel { get; }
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
