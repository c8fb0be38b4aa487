/*
 * Code-behind for a XAML user control; building an instance only loads its markup, with no further
 * setup.
 */
using System.Windows;
using System.Windows.Controls;
using WPFPropertiesPanel.ViewModel;

namespace WPFPropertiesPanel.PropertiesPanelUI
{
    public partial class PropertiesPanelColorizeSection : UserControl
    {
        public PropertiesPanelColorizeSection()
        {
            InitializeComponent();
        }
    }
}
