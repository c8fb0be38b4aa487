using System.Windows.Controls;

namespace WPFPropertiesPanel.DeviceFrames
{
    /// <summary>
    /// Interaction logic for DeviceFrameSection.xaml
    /// </summary>
    public partial class DeviceFrameSection : UserControl
    {
        /// <summary>
        /// This code-behind holds no logic; the DataContext supplies the behaviour.
        /// </summary>
        public DeviceFrameSection()
        {
            InitializeComponent();
        }
    }
}
