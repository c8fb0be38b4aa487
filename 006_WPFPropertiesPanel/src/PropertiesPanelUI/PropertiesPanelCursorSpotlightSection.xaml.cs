/*
 * Code-behind for the cursor spotlight section control; the constructor only loads its
 * XAML-declared layout.
 */
namespace WPFPropertiesPanel.PropertiesPanelUI
{
    using System.Windows;
    using System.Windows.Controls;

    public partial class PropertiesPanelCursorSpotlightSection : UserControl
    {
        public PropertiesPanelCursorSpotlightSection()
        {
            this.InitializeComponent();
        }
    }
}
