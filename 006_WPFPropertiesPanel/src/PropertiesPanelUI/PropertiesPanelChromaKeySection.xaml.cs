/*
 * Code-behind for a user control defined in XAML; constructing it does nothing beyond loading the
 * markup.
 */
using System.Windows;
using System.Windows.Controls;
using WPFPropertiesPanel.ViewModel;

namespace WPFPropertiesPanel.PropertiesPanelUI
{
    public partial class PropertiesPanelChromaKeySection : UserControl
    {
        public PropertiesPanelChromaKeySection()
        {
            InitializeComponent();
        }
    }
}
