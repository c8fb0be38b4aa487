/*
 * Code-behind for a user control defined in XAML; its constructor only loads that markup and adds
 * no logic.
 */
using System.Windows;
using System.Windows.Controls;
using WPFPropertiesPanel.ViewModel;

namespace WPFPropertiesPanel.PropertiesPanelUI
{
    public partial class PropertiesPanelColorAdjustmentSection : UserControl
    {
        public PropertiesPanelColorAdjustmentSection()
        {
            InitializeComponent();
        }
    }
}
