/*
 * Contract for the audio emphasize section: emphasize amount, ramp in and ramp out times, an
 * integer ramp value, and a revertable-state update. Unlike the compression and noise removal
 * sections, it exposes no revert commands.
 */
using System.Collections.Generic;
using WPFPropertiesPanel.Effects;
using InteropDependencies.PropertiesPanel;

namespace WPFPropertiesPanel.ViewModel.AudioEffects
{
	public interface IAudioEmphasizeViewModel
	{
		IBypassableEffectViewModel BypassableEffectViewModel { get; }

		double EmphasizeAmount { get; set; }

		double RampInTime { get; set; }

		double RampOutTime { get; set; }

		int RampValue { get; set; }

		void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties);
	}
}
