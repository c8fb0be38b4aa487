/*
 * Code-behind for the cursor magnify section control; its constructor does nothing beyond loading
 * the XAML layout.
 */
namespace WPFPropertiesPanel.PropertiesPanelUI
{
    using System.Windows;
    using System.Windows.Controls;

    public partial class PropertiesPanelCursorMagnifySection : UserControl
    {
        public PropertiesPanelCursorMagnifySection()
        {
            this.InitializeComponent();
        }
    }
}
