/*
 * Imports device frames from a sequence of strings and copies frame files. It raises
 * ImportFinished with event arguments when an import completes.
 */
using System;
using System.Collections.Generic;

namespace WPFPropertiesPanel.DeviceFrames
{
	public interface IDeviceFrameImporter
	{
		void ImportDeviceFrames(IEnumerable<string> deviceFrames);
		void CopyDeviceFrameFiles(IEnumerable<string> deviceFrameFiles);
		event EventHandler<ImportFinishedEventArgs> ImportFinished;
	}
}
