/*
 * Code-behind for a user control defined in XAML; constructing it only loads the markup, with no
 * other setup.
 */
using System.Windows.Controls;
using InteropDependencies.Effects;
using WPFPropertiesPanel.ViewModel;

namespace WPFPropertiesPanel.PropertiesPanelUI
{
    public partial class PropertiesPanelEffects : UserControl
    {
        public PropertiesPanelEffects()
        {

            InitializeComponent();
        }

    }
}
