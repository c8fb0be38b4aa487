/*
 * Code-behind for the cursor smoothing section's markup; its constructor only builds the controls
 * declared there.
 */
using System.Windows.Controls;

namespace WPFPropertiesPanel.CursorSmoothing
{
    /// <summary>
    /// Interaction logic for PropertiesPanelCursorSmoothingSection.xaml
    /// </summary>
    public partial class PropertiesPanelCursorSmoothingSection : UserControl
    {
        public PropertiesPanelCursorSmoothingSection()
        {
            InitializeComponent();
        }
    }
}
