/*
 * Code-behind for the cursor highlight section control; the constructor only loads its XAML
 * layout.
 */
namespace WPFPropertiesPanel.PropertiesPanelUI
{
    using System.Windows;
    using System.Windows.Controls;

    public partial class PropertiesPanelCursorHighlightSection : UserControl
    {
        public PropertiesPanelCursorHighlightSection()
        {
            this.InitializeComponent();
        }
    }
}
