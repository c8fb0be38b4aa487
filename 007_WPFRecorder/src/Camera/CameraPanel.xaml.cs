/*
 * Once the panel has loaded, it finds the Rectangle in its visual tree whose name matches the
 * given string and anchors that rectangle's context menu to the rectangle itself.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Shapes;
using NeverTranslateNS;
using WPFCommonControls.ExtensionMethods;
using WPFSharedFiles;

namespace WPFRecorder.Camera
{
    /// <summary>
    /// Interaction logic for CameraPanel.xaml
    /// </summary>
    public partial class CameraPanel : StackPanel
    {
        public CameraPanel()
        {
            InitializeComponent();
            Loaded += OnLoaded;
        }

        /// <summary>
        /// This runs on Loaded rather than in the constructor because the visual tree is only
        /// complete then. If no match is found, nothing changes.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            var cameraMenuHolder =
                this.FindChildInVisualTree<Rectangle>(child => (child as Rectangle).Name == NeverTranslateClass.NeverTranslate("cameraMenuHolder"));
            if (cameraMenuHolder != null)
            {
                // The rectangle must already have a ContextMenu assigned.
                cameraMenuHolder.ContextMenu.PlacementTarget = cameraMenuHolder;
            }
        }
    }
}
