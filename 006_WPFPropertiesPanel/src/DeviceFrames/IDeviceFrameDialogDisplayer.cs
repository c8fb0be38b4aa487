/*
 * Dialogs for removing device frames, and each one returns a boolean result.
 */
using System.Collections.Generic;

namespace WPFPropertiesPanel.DeviceFrames
{
	public interface IDeviceFrameDialogDisplayer
	{
		bool ShowRemoveDeviceFramesDialog(IEnumerable<DeviceFrameViewModel> deviceFrames);
		bool ShowRemoveDeviceFrameConfirmationDialog();
	}
}
