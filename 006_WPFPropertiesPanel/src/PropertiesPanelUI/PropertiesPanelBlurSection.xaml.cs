/*
 * Code-behind for the blur section control; the constructor only loads its XAML layout.
 */
namespace WPFPropertiesPanel.PropertiesPanelUI
{
    using System.Windows;
    using System.Windows.Controls;

    public partial class PropertiesPanelBlurSection : UserControl
    {
        public PropertiesPanelBlurSection()
        {
            this.InitializeComponent();
        }
    }
}
