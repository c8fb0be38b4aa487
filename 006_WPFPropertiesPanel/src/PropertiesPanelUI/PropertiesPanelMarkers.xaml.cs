/*
 * Code-behind for a user control whose content is defined in XAML; its constructor only loads that
 * markup.
 */
using System.Windows;
using System.Windows.Controls;
using InteropDependencies.Effects;
using WPFPropertiesPanel.ViewModel;

namespace WPFPropertiesPanel.PropertiesPanelUI
{
    public partial class PropertiesPanelMarkers : UserControl
    {
        public PropertiesPanelMarkers()
        {
            InitializeComponent();
        }
    }
}
