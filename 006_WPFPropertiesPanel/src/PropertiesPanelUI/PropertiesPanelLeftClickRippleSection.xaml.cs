/*
 * Code-behind for the left-click ripple section control; its constructor only loads the XAML
 * layout.
 */
namespace WPFPropertiesPanel.PropertiesPanelUI
{
    using System.Windows;
    using System.Windows.Controls;

    public partial class PropertiesPanelLeftClickRippleSection : UserControl
    {
        public PropertiesPanelLeftClickRippleSection()
        {
            this.InitializeComponent();
        }
    }
}
