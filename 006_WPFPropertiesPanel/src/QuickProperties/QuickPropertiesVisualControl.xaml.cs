/*
 * Code-behind that builds this control's visual tree from its XAML markup.
 */
using System.Windows.Controls;
namespace WPFPropertiesPanel.QuickProperties
{
    public partial class QuickPropertiesVisualControl 
    {
        public QuickPropertiesVisualControl()
        {
            InitializeComponent();
        }
    }
}
