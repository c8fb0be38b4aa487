/*
 * Code-behind for a XAML user control; the constructor loads the markup and adds nothing else to
 * it.
 */
using System.Windows;
using System.Windows.Controls;
using WPFPropertiesPanel.ViewModel;

namespace WPFPropertiesPanel.PropertiesPanelUI
{
    public partial class PropertiesPanelDropShadowSection : UserControl
    {
        public PropertiesPanelDropShadowSection()
        {
            InitializeComponent();
        }
    }
}
