/*
 * Code-behind for a UserControl; its constructor only loads the XAML-defined content through
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace WPFPropertiesPanel.QuickProperties
{
  /// <summary>
  /// Interaction logic for QuickPropertiesTextControl.xaml
  /// </summary>
  public partial class QuickPropertiesTextControl : UserControl
  {
    public QuickPropertiesTextControl()
    {
      InitializeComponent();
    }
  }
}
