/*
 * Grid whose code-behind only loads its XAML content when constructed.
 */
using System.Windows.Controls;

namespace WPFPropertiesPanel.QuickProperties
{
	public partial class QuickPropertiesEmptyContentView : Grid
	{		
		public QuickPropertiesEmptyContentView()
		{
			InitializeComponent();
		}
	}
}
