/*
 * Exposes a single read-only file path for device frames.
 */
namespace WPFPropertiesPanel.DeviceFrames
{
	public interface IDeviceFramePathProvider
	{
		string FilePath { get; }
	}
}
