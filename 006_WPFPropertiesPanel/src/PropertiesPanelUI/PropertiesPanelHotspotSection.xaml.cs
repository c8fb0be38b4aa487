/*
 * Code-behind that only loads this control's XAML markup on construction.
 */
using System.Windows.Controls;

namespace WPFPropertiesPanel.PropertiesPanelUI
{
    public partial class PropertiesPanelHotspotSection : UserControl
    {
        public PropertiesPanelHotspotSection()
        {
            InitializeComponent();
        }
    }
}
