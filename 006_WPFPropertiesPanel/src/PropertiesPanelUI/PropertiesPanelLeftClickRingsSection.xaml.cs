/*
 * Code-behind for the left-click rings section control; its constructor only loads the XAML
 * layout.
 */
namespace WPFPropertiesPanel.PropertiesPanelUI
{
    using System.Windows;
    using System.Windows.Controls;

    public partial class PropertiesPanelLeftClickRingsSection : UserControl
    {
        public PropertiesPanelLeftClickRingsSection()
        {
            this.InitializeComponent();
        }
    }
}
