/*
 * Code-behind for the highlight section control; its constructor does nothing beyond loading the
 * XAML layout.
 */
namespace WPFPropertiesPanel.PropertiesPanelUI
{
    using System.Windows;
    using System.Windows.Controls;

    public partial class PropertiesPanelHighlightSection : UserControl
    {
        public PropertiesPanelHighlightSection()
        {
            this.InitializeComponent();
        }
    }
}
