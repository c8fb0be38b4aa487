/*
 * Exposes the bindable command that deletes an effect.
 */
using System.Windows.Input;

namespace WPFPropertiesPanel.Effects
{
	public interface IEffectModifier
	{
		ICommand DeleteEffectCommand { get; }
	}
}
