/*
 * Contract for the cursor magnify section. Size, zoom, shadow and softness each pair a value with
 * a settable revertable flag and a revert command. Ease-in and ease-out have read-only revertable
 * flags, and RevertAllCommand sits beside them.
 */
using System.Collections.Generic;
using System.Windows.Input;
using WPFCommonFiles;
using WPFPropertiesPanel.Effects;
using InteropDependencies.PropertiesPanel;

namespace WPFPropertiesPanel.ViewModel.CursorEffects
{
	public interface ICursorMagnifyViewModel
	{
		IBypassableEffectViewModel BypassableEffectViewModel { get; }

		double Size { get; set; }
		bool IsSizeRevertable { get; set; }

		double Zoom { get; set; }
		bool IsZoomRevertable { get; set; }

		double Shadow { get; set; }
		bool IsShadowRevertable { get; set; }

		double Softness { get; set; }
		bool IsSoftnessRevertable { get; set; }

		double EaseIn { get; set; }
		bool IsEaseInRevertable { get; }

		double EaseOut { get; set; }
		bool IsEaseOutRevertable { get; }

		ICommand RevertAllCommand { get; }
		ICommand RevertSizeCommand { get; }
		ICommand RevertZoomCommand { get; }
		ICommand RevertShadowCommand { get; }
		ICommand RevertSoftnessCommand { get; }
		ICommand RevertEaseInCommand { get; }
		ICommand RevertEaseOutCommand { get; }

		void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties);
		/// <summary>
		/// Ease-in and ease-out are refreshed from event arguments, apart from the
		/// property-type-driven revertable update.
		/// </summary>
		void UpdateEaseInOutProperties(EaseInOutEventArgs args);
	}
}
