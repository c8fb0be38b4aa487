/*
 * Code-behind for the audio section control, whose constructor only loads its XAML-declared
 * layout.
 */
namespace WPFPropertiesPanel.PropertiesPanelUI
{
    using System.Windows;
    using System.Windows.Controls;

    public partial class PropertiesPanelAudio : UserControl
    {
        public PropertiesPanelAudio()
        {
            this.InitializeComponent();
        }
    }
}
