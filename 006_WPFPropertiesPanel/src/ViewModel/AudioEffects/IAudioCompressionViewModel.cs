/*
 * Contract for the audio compression section. Integer ratio, threshold and gain each pair with a
 * settable revertable flag and a revert command. The variation preset picks from Custom, Low,
 * Medium and High, has read-only editability, and has its own update method. RevertAllCommand, a
 * list of volume variations and Clear complete the section.
 */
using System.Collections.Generic;
using System.Windows.Input;
using WPFPropertiesPanel.Effects;
using InteropDependencies.PropertiesPanel;

namespace WPFPropertiesPanel.ViewModel.AudioEffects
{
	public interface IAudioCompressionViewModel
	{
		IBypassableEffectViewModel BypassableEffectViewModel { get; }
		IEnumerable<VolumeVariation> VolumeVariations { get; }

		int Ratio { get; set; }
		bool IsRatioRevertable { get; set; }

		int Threshold { get; set; }
		bool IsThresholdRevertable { get; set; }

		int Gain { get; set; }
		bool IsGainRevertable { get; set; }

		VariationPresets VariationPreset { get; set; }
		bool IsVariationPresetEditable { get; }

		ICommand RevertAllCommand { get; }
		ICommand RevertRatioCommand { get; }
		ICommand RevertThresholdCommand { get; }
		ICommand RevertGainCommand { get; }

		void UpdateVariationPreset();
		void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties);
		void Clear();
	}
}
