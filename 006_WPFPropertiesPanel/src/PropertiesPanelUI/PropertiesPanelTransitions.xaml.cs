/*
 * Code-behind for a user control whose content lives in XAML; the constructor loads that markup
 * and nothing else.
 */
using System.Windows;
using System.Windows.Controls;
using InteropDependencies.Effects;
using WPFPropertiesPanel.ViewModel;

namespace WPFPropertiesPanel.PropertiesPanelUI
{
    public partial class PropertiesPanelTransitions : UserControl
    {
        public PropertiesPanelTransitions()
        {
            InitializeComponent();
        }
    }
}
