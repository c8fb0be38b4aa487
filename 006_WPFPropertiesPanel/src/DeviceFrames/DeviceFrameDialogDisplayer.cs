/*
 * Shows the device-frame removal dialogs modally through ReusableDialog and returns the bool that
 * ReusableDialog.ShowModal gives back. The removal dialog's view model is built from the injected
 * IFile, this displayer itself and the frames passed in. The confirmation method instead builds a
 * plain message box from resource strings.
 */
using SystemInterface.IO;
using System;
using System.Collections.Generic;
using System.Windows;
using WPFElementsRes.Properties;
using WPFSharedFiles.Dialogs;

namespace WPFPropertiesPanel.DeviceFrames
{
	public class DeviceFrameDialogDisplayer : IDeviceFrameDialogDisplayer
	{
		private readonly IFile _file;

		public DeviceFrameDialogDisplayer(IFile file)
		{
			// Rejects a null IFile at construction, so the two dialog methods never pass a null
			// file to the view model.
			_file = file ?? throw new ArgumentNullException(nameof(file));
		}

		public bool ShowRemoveDeviceFramesDialog(IEnumerable<DeviceFrameViewModel> deviceFrames)
		{
			// A new dialog and view model are created for each call, so no dialog state carries
			// over between removals.
			RemoveDeviceFramesDialog confirmRemoveDeviceFramesDialog = new RemoveDeviceFramesDialog(new RemoveDeviceFrameViewModel(_file, this, deviceFrames));
			return ReusableDialog.ShowModal(confirmRemoveDeviceFramesDialog);
		}

		public bool ShowRemoveDeviceFrameConfirmationDialog()
		{
			// Title, message and the two button captions come from localized resources, with an
			// exclamation icon.
			return ReusableDialog.ShowModal(new MessageBoxContent(
				WPFElementsRes.Properties.Resources.IDS_Remove_Device_Frames,
				WPFElementsRes.Properties.Resources.IDS_Remove_Device_Frames_Confirmation_Message,
				WPFElementsRes.Properties.Resources.IDS_Remove,
				WPFElementsRes.Properties.Resources.IDS_Cancel,
				MessageBoxImage.Exclamation));
		}
	}
}
