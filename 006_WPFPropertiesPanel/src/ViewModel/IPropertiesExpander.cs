/*
 * Visibility of the properties area, with a command that toggles the expander.
 */
using System.Windows;
using System.Windows.Input;

namespace WPFPropertiesPanel.ViewModel
{
	public interface IPropertiesExpander
	{
		Visibility PropertiesVisibility { get; }
		ICommand ToggleExpanderCommand { get; }
	}
}
