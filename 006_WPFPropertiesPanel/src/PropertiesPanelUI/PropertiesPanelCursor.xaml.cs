/*
 * Code-behind for a user control whose layout is in XAML; the constructor just loads that markup.
 */
using System.Windows;
using System.Windows.Controls;
using WPFPropertiesPanel.ViewModel;

namespace WPFPropertiesPanel.PropertiesPanelUI
{
    public partial class PropertiesPanelCursor : UserControl
    {
        public PropertiesPanelCursor()
        {
            InitializeComponent();
        }
    }
}
