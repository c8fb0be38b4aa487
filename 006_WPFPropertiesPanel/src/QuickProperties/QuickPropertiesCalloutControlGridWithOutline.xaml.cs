/*
 * Code-behind for a Grid subclass; its constructor only loads the content defined in its XAML
 * through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace WPFPropertiesPanel.QuickProperties
{
  /// <summary>
  /// Interaction logic for QuickPropertiesCalloutControlGridWithOutline.xaml
  /// </summary>
  public partial class QuickPropertiesCalloutControlGridWithOutline : Grid
  {
    public QuickPropertiesCalloutControlGridWithOutline()
    {
      InitializeComponent();
    }
  }
}
