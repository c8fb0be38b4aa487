/*
 * Code-behind for the left-click warp section control; its constructor only loads the XAML layout.
 */
namespace WPFPropertiesPanel.PropertiesPanelUI
{
    using System.Windows;
    using System.Windows.Controls;

    public partial class PropertiesPanelLeftClickWarpSection : UserControl
    {
        public PropertiesPanelLeftClickWarpSection()
        {
            this.InitializeComponent();
        }
    }
}
