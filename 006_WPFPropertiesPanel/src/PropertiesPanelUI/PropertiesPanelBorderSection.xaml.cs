/*
 * Code-behind for a user control whose content lives in its XAML; the constructor only loads that
 * markup.
 */
using System.Windows;
using System.Windows.Controls;
using WPFPropertiesPanel.ViewModel;

namespace WPFPropertiesPanel.PropertiesPanelUI
{
    public partial class PropertiesPanelBorderSection : UserControl
    {
        public PropertiesPanelBorderSection()
        {
            InitializeComponent();
        }
    }
}
