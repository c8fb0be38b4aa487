/*
 * Code-behind that only loads this control's XAML markup when the control is constructed.
 */
using System.Windows;
using System.Windows.Controls;

namespace WPFPropertiesPanel.PropertiesPanelUI
{
    public partial class PropertiesPanelClipSpeed : UserControl
    {
        public PropertiesPanelClipSpeed()
        {
            InitializeComponent();     
        }
    }
}
