/*
 * Three view states for quick property media: import, missing and online.
 */
namespace WPFPropertiesPanel.QuickProperties
{
	public enum QuickPropertyMediaViewStates
	{
		ImportMedia,
		MissingMedia,
		OnlineMedia
	}
}
