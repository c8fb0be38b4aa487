/*
 * Code-behind for a XAML user control; its constructor only loads the markup and performs no other
 * setup.
 */
using System.Windows;
using System.Windows.Controls;
using InteropDependencies.Effects;
using WPFPropertiesPanel.ViewModel;

namespace WPFPropertiesPanel.PropertiesPanelUI
{
    public partial class PropertiesPanelText : UserControl
    {
        public PropertiesPanelText()
        {
            InitializeComponent();
        }
    }
}
