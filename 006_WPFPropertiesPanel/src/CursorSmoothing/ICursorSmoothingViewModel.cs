/*
 * Contract for the cursor smoothing section. Easing and Lingering are nullable booleans paired
 * with indeterminate flags. Easing, delay and duration carry revertable flags. Revert commands
 * restore single settings or the whole effect, and revertable flags are refreshed from a list of
 * property types.
 */
using System.Collections.Generic;
using System.Windows.Input;
using WPFPropertiesPanel.Effects;
using InteropDependencies.PropertiesPanel;

namespace WPFPropertiesPanel.CursorSmoothing
{
	public interface ICursorSmoothingViewModel
	{
		IBypassableEffectViewModel BypassableEffectViewModel { get; }
		bool IsEasingIndeterminate { get; set; }
		bool IsEasingRevertable { get; set; }
		bool? Easing { get; set; }
		ICommand RevertEasingCommand { get; }

		bool IsLingeringIndeterminate { get; set; }
		ICommand RevertLingeringCommand { get; }
		bool? Lingering { get; set; }

		bool IsDelayRevertable { get; set; }
		double Delay { get; set; }

		bool IsDurationRevertable { get; set; }
		double Duration { get; set; }

		ICommand RevertCursorSmoothingCommand { get; }

		void UpdateCursorSmoothingRevertableProperties(IEnumerable<PropertyType> revertableProperties);
	}
}
