/*
 * Intensity with its revertable flag and revert command, refreshed from spotlight or pixelate
 * event data.
 */
using System.Windows.Input;
using WPFCommonFiles;

namespace WPFPropertiesPanel.ViewModel.Annotations
{
	public interface ISpotlightOrPixelateViewModel
	{
		double Intensity { get; set; }
		bool IsIntensityRevertable { get; set; }
		ICommand RevertIntensityCommand { get; }

		void UpdateProperties(SpotlightOrPixelateEventArgs args);
	}
}
