/*
 * Bypass state for an effect: a command that sets it, a read-only flag and a refresh method.
 */
using System.Windows.Input;

namespace WPFPropertiesPanel.Effects
{
	public interface IBypassableEffectViewModel
	{
		ICommand SetBypassAttributeValuesCommand { get; }
		bool IsBypassed { get; }

		void UpdateIsBypassed();
	}
}
