/*
 * Code-behind whose constructor loads the control's content defined in the matching XAML file.
 */
namespace WPFPropertiesPanel.PropertiesPanelUI
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for PropertiesPanelBehaviors.xaml
    /// </summary>
    public partial class PropertiesPanelBehaviors : UserControl
    {
        public PropertiesPanelBehaviors()
        {
            InitializeComponent();
        }
    }
}
