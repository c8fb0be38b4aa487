/*
 * Code-behind for the basic properties section; its constructor loads the XAML-declared layout and
 * no other logic runs in code here.
 */
namespace WPFPropertiesPanel.PropertiesPanelUI
{
    using MinMaxNumberValidationRuleTextBoxBehavior = WPFCommonControls.AttachedBehaviors.MinMaxNumberValidationRuleTextBoxBehavior;
    using System.Windows;
    using System.Windows.Controls;

    public partial class PropertiesPanelBasic : UserControl
    {
        public PropertiesPanelBasic()
        {
            this.InitializeComponent();
        }
    }
}
