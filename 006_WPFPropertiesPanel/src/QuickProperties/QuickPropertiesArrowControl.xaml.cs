/*
 * Code-behind for the arrow quick-property control; its constructor only loads the content defined
 * in XAML.
 */
using System.Windows;
using System.Windows.Controls;
using WPFCommonFiles;
using WPFCommonFiles.DataTypes;

namespace WPFPropertiesPanel.QuickProperties
{
	/// <summary>
	///     Interaction logic for QuickPropertiesArrowControl.xaml
	/// </summary>
	public partial class QuickPropertiesArrowControl
	{
		public QuickPropertiesArrowControl()
		{
			InitializeComponent();
		}
	}
}
