/*
 * Code-behind for the keystroke section control; the constructor only loads its XAML-declared
 * layout.
 */
namespace WPFPropertiesPanel.PropertiesPanelUI
{
    using System.Windows;
    using System.Windows.Controls;

    public partial class PropertiesPanelKeystrokeSection : UserControl
    {
        public PropertiesPanelKeystrokeSection()
        {
            this.InitializeComponent();
        }
    }
}
