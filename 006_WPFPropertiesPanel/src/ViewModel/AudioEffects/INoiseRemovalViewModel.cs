/*
 * Contract for the noise removal section. Sensitivity and amount have revertable flags and revert
 * commands. The noise training type can be set by value or updated by name, and has analyze and
 * revert commands.
 */
using System.Collections.Generic;
using System.Windows.Input;
using InteropDependencies.Effects;
using WPFPropertiesPanel.Effects;
using InteropDependencies.PropertiesPanel;

namespace WPFPropertiesPanel.ViewModel.AudioEffects
{
	public interface INoiseRemovalViewModel
	{
		IBypassableEffectViewModel BypassableEffectViewModel { get; }
		double Sensitivity { get; set; }
		bool IsSensitivityRevertable { get; set; }

		double Amount { get; set; }
		bool IsAmountRevertable { get; set; }

		NoiseTrainingType NoiseTrainingType { get; set; }
		/// <summary>
		/// This flag is read-only, unlike the other revertable flags, so callers cannot set it
		/// directly.
		/// </summary>
		bool IsNoiseTrainingTypeRevertable { get; }

		ICommand RevertAllCommand { get; }
		ICommand RevertSensitivityCommand { get; }
		ICommand RevertAmountCommand { get; }

		ICommand AnalyzedTrainingCommand { get; }
		ICommand RevertAnalyzedTrainingCommand { get; }

		void UpdateNoiseTrainingType(string noiseTrainingName);
		void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties);
	}
}
