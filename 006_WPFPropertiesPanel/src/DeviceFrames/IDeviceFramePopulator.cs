/*
 * Builds and returns a new list of device frame view models.
 */
using System.Collections.Generic;

namespace WPFPropertiesPanel.DeviceFrames
{
	public interface IDeviceFramePopulator
	{
		List<DeviceFrameViewModel> PopulateDeviceFrames();
	}
}
