/*
 * Code-behind for a user control defined in XAML; the constructor only loads the markup and sets
 * up nothing else.
 */
using System.Windows.Controls;

namespace WPFPropertiesPanel.PropertiesPanelUI
{
    /// <summary>
    /// Interaction logic for PropertiesPanelNoSelection.xaml
    /// </summary>
    public partial class PropertiesPanelNoSelection : UserControl
    {
        public PropertiesPanelNoSelection()
        {
            InitializeComponent();
        }
    }
}
