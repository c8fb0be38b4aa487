/*
 * Settable timeline length as a long, with a read-only integer minutes value.
 */
namespace WPFPropertiesPanel.ViewModel
{
	public interface ITimelineLengthViewModel
	{
		long TimelineLength { get; set; }
		int TimelineLengthMinutes { get; }
	}
}
