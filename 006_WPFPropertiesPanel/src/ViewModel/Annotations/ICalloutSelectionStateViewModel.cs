/*
 * Flags that record which callout kinds are in the selection. RemixCalloutWithTextSelected and
 * RemixCalloutSelected are read-only through this interface, unlike the other flags, which callers
 * can set.
 */
namespace WPFPropertiesPanel.ViewModel.Annotations
{
	public interface ICalloutSelectionStateViewModel
	{
		bool HasRemixTextCallout { get; set; }
		bool HasRemixTextOnlyCallout { get; set; }
		bool HasRemixLineCallout { get; set; }
		bool HasRemixShapeCallout { get; set; }
		bool HasKeystrokeCallout { get; set; }
		bool HasSketchMotionCallout { get; set; }
		bool HasHighlightCallout { get; set; }
		bool HasBlurCallout { get; set; }
		bool HasSpotlightOrPixelateCallout { get; set; }
		bool TextOnlyCalloutSelected { get; set; }
		bool RemixCalloutWithTextSelected { get; }
		bool RemixCalloutSelected { get; }
		bool CalloutSelected { get; set; }
	}
}
