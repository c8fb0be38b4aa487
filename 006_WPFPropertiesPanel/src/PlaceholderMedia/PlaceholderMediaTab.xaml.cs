using System.Windows.Controls;

namespace WPFPropertiesPanel.PlaceholderMedia
{
	/// <summary>
	/// Interaction logic for PlaceholderMediaTab.xaml
	/// </summary>
	public partial class PlaceholderMediaTab : UserControl
	{
		/// <summary>
		/// The note text box comes from the layout; this class adds no handling.
		/// </summary>
		public PlaceholderMediaTab()
		{
			InitializeComponent();
		}
	}
}
