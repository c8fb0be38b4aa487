/*
 * Code-behind for the annotations section control; the constructor only loads the layout declared
 * in XAML.
 */
namespace WPFPropertiesPanel.PropertiesPanelUI
{
    using System.Windows;
    using System.Windows.Controls;

    public partial class PropertiesPanelAnnotations : UserControl
    {
        public PropertiesPanelAnnotations()
        {
            this.InitializeComponent();
        }
    }
}
