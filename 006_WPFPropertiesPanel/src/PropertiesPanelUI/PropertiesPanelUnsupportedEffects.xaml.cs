/*
 * Code-behind that only loads the control's XAML content and adds no properties or behaviour.
 */
using System.Windows.Controls;

namespace WPFPropertiesPanel.PropertiesPanelUI
{
	/// <summary>
	/// Interaction logic for PropertiesPanelUnsupportedEffects.xaml
	/// </summary>
	public partial class PropertiesPanelUnsupportedEffects : UserControl
	{
		public PropertiesPanelUnsupportedEffects()
		{
			InitializeComponent();
		}
	}
}
