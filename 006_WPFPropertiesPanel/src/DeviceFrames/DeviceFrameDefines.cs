/*
 * Holds the relative folder name used for device frame files.
 */
namespace WPFPropertiesPanel.DeviceFrames
{
	public static class DeviceFrameDefines
	{
		public const string DeviceFrameFolder = @"DeviceFrames";
	}
}
