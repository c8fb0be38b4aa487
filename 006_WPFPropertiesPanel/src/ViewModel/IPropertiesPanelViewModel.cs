/*
 * Panel-wide audio editing mode, clearing, and device frame removal with a separate check.
 */
namespace WPFPropertiesPanel.ViewModel
{
	public interface IPropertiesPanelViewModel
	{
		bool AudioEditingMode { get; set; }
		void Clear();
		void RemoveDeviceFrames();
		bool CanRemoveDeviceFrames();
	}
}
