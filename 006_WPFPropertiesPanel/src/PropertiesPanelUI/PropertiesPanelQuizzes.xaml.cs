/*
 * Code-behind for a user control whose layout and bindings are declared in XAML; constructing it
 * only loads that markup, with no added logic.
 */
using System.Windows;
using System.Windows.Controls;
using WPFCommonControls;
using WPFPropertiesPanel.ViewModel;

namespace WPFPropertiesPanel.PropertiesPanelUI
{
    /// <summary>
    /// Interaction logic for PropertiesPanelQuizzes.xaml
    /// </summary>
    public partial class PropertiesPanelQuizzes : UserControl
    {
        public PropertiesPanelQuizzes()
        {
            InitializeComponent();
        }
    }
}
