/*
 * Contract for the cursor spotlight section. Color, size, softness, saturation, opacity and blur
 * each pair a value with a settable revertable flag and a revert command. Ease-in and ease-out
 * have read-only revertable flags, and RevertAllCommand sits beside the single commands.
 */
using System.Collections.Generic;
using System.Windows.Input;
using System.Windows.Media;
using WPFCommonFiles;
using WPFPropertiesPanel.Effects;
using InteropDependencies.PropertiesPanel;

namespace WPFPropertiesPanel.ViewModel.CursorEffects
{
	public interface ICursorSpotlightViewModel
	{
		IBypassableEffectViewModel BypassableEffectViewModel { get; }
		Color Color { get; set; }
		/// <summary>
		/// Controls whether the color swatch is shown, independently of the Color value.
		/// </summary>
		bool ShouldShowColorSwatch { get; set; }
		bool IsColorRevertable { get; set; }

		double Size { get; set; }
		bool IsSizeRevertable { get; set; }

		double Softness { get; set; }
		bool IsSoftnessRevertable { get; set; }

		double Saturation { get; set; }
		bool IsSaturationRevertable { get; set; }

		double Opacity { get; set; }
		bool IsOpacityRevertable { get; set; }

		double Blur { get; set; }
		bool IsBlurRevertable { get; set; }

		double EaseIn { get; set; }
		bool IsEaseInRevertable { get; }

		double EaseOut { get; set; }
		bool IsEaseOutRevertable { get; }

		ICommand RevertAllCommand { get; }
		ICommand RevertColorCommand { get; }
		ICommand RevertSizeCommand { get; }
		ICommand RevertSoftnessCommand { get; }
		ICommand RevertSaturationCommand { get; }
		ICommand RevertOpacityCommand { get; }
		ICommand RevertBlurCommand { get; }
		ICommand RevertEaseInCommand { get; }
		ICommand RevertEaseOutCommand { get; }

		void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties);
		/// <summary>
		/// Ease-in and ease-out are refreshed from event arguments, while the revertable flags come
		/// from a list of property types.
		/// </summary>
		void UpdateEaseInOutProperties(EaseInOutEventArgs args);
	}
}
