/*
 * Contract for the device frame section. It covers population, selection by model name,
 * remembering the last frame name, and removal, which has a separate CanRemoveDeviceFrames check.
 * It also updates revertable state, and Initialize is its own setup call.
 */
using System.Collections.Generic;
using WPFPropertiesPanel.Effects;
using WPFCommonFiles.DataTypes;
using InteropDependencies.PropertiesPanel;

namespace WPFPropertiesPanel.DeviceFrames
{
	public interface IDeviceFramesViewModel
	{
		IBypassableEffectViewModel BypassableEffectViewModel { get; }
		bool IsDeviceFrameTypeIndeterminate { get; set; }

		void PopulateDeviceFrames();
		void UpdateDeviceFrameRevertableProperties(IEnumerable<PropertyType> revertableProperties);
		void SetDeviceFrame(string deviceFrameNameInModel);
		void SetLastDeviceFrameName(string lastDeviceFrameName);
		void RemoveDeviceFrames();
		bool CanRemoveDeviceFrames();
		void Initialize();
	}
}
