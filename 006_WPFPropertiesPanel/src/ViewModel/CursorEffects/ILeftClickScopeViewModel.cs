/*
 * Contract for left click scope. Color, opacity, size, duration and the show-before option each
 * pair with a settable revertable flag and a revert command. RevertAllCommand sits beside them.
 */
using System.Collections.Generic;
using System.Windows.Input;
using System.Windows.Media;
using WPFCommonFiles;
using WPFPropertiesPanel.Effects;
using InteropDependencies.PropertiesPanel;

namespace WPFPropertiesPanel.ViewModel.CursorEffects
{
	public interface ILeftClickScopeViewModel
	{
		IBypassableEffectViewModel BypassableEffectViewModel { get; }
		Color Color { get; set; }
		/// <summary>
		/// Controls whether the color swatch is shown, separately from the Color value.
		/// </summary>
		bool ShouldShowColorSwatch { get; set; }
		bool IsColorRevertable { get; set; }

		double Opacity { get; set; }
		bool IsOpacityRevertable { get; set; }

		double Size { get; set; }
		bool IsSizeRevertable { get; set; }

		double Duration { get; set; }
		bool IsDurationRevertable { get; set; }

		/// <summary>
		/// This is a nullable boolean, so null is a possible third value.
		/// </summary>
		bool? ShouldShowBefore { get; set; }
		bool IsShouldShowBeforeRevertable { get; set; }

		ICommand RevertAllCommand { get; }
		ICommand RevertColorCommand { get; }
		ICommand RevertOpacityCommand { get; }
		ICommand RevertSizeCommand { get; }
		ICommand RevertDurationCommand { get; }
		ICommand RevertShouldShowBeforeCommand { get; }

		void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties);
	}
}
