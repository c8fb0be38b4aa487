/*
 * Contract for left click ripple. Size, intensity, duration and the show-before option each pair
 * with a settable revertable flag and a revert command. RevertAllCommand sits beside them, and
 * revertable flags update from a list of property types.
 */
using System.Collections.Generic;
using System.Windows.Input;
using WPFCommonFiles;
using WPFPropertiesPanel.Effects;
using InteropDependencies.PropertiesPanel;

namespace WPFPropertiesPanel.ViewModel.CursorEffects
{
	public interface ILeftClickRippleViewModel
	{
		IBypassableEffectViewModel BypassableEffectViewModel { get; }

		double Size { get; set; }
		bool IsSizeRevertable { get; set; }

		double Intensity { get; set; }
		bool IsIntensityRevertable { get; set; }

		double Duration { get; set; }
		bool IsDurationRevertable { get; set; }

		/// <summary>
		/// This is a nullable boolean, so null is a possible third value beside true and false.
		/// </summary>
		bool? ShouldShowBefore { get; set; }
		bool IsShouldShowBeforeRevertable { get; set; }

		ICommand RevertAllCommand { get; }
		ICommand RevertSizeCommand { get; }
		ICommand RevertIntensityCommand { get; }
		ICommand RevertDurationCommand { get; }
		ICommand RevertShouldShowBeforeCommand { get; }

		void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties);
	}
}
