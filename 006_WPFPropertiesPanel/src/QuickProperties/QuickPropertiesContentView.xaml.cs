/*
 * Scroll viewer whose code-behind only loads its XAML content when constructed.
 */
using System.Windows.Controls;

namespace WPFPropertiesPanel.QuickProperties
{
	public partial class QuickPropertiesContentView : ScrollViewer
	{
		public QuickPropertiesContentView()
		{
			InitializeComponent();
		}
	}
}
