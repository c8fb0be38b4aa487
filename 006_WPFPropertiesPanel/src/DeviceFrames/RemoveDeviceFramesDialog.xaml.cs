/*
 * Code-behind that builds the dialog's visual content and attaches the supplied removal view model
 * to it.
 */
using WPFSharedFiles.Dialogs;

namespace WPFPropertiesPanel.DeviceFrames
{
    public partial class RemoveDeviceFramesDialog : ReusableDialogContent
	{
		public RemoveDeviceFramesDialog(RemoveDeviceFrameViewModel removeDeviceFrameViewModel)
        {
            InitializeComponent();
            ViewModel = removeDeviceFrameViewModel;
        }
	}
}
