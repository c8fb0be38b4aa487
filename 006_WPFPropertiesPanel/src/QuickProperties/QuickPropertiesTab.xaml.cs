using System.Windows;
using System.Windows.Controls;

namespace WPFPropertiesPanel.QuickProperties
{
  /// <summary>
  /// Interaction logic for QuickPropertiesTab.xaml
  /// </summary>
  public partial class QuickPropertiesTab : UserControl
  {
    /// <summary>
    /// Code-behind that only loads the tab's markup.
    /// </summary>
    public QuickPropertiesTab()
    {
      InitializeComponent();
    }
  }
}
