/*
 * Tracks the selected media tab. It reports the current tab and its index, and applies manual
 * choices by tab type or by effect category. It updates from selection events, can reset the
 * manual choice, and raises SelectedTabChanged.
 */
using System;
using WPFCommonFiles;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Effects;

namespace WPFPropertiesPanel.SelectionLogic
{
	public interface ISelectedTabManager
	{
		MediaTabType GetCurrentTab();
		void SetSelectedTab();
		void UpdateSelectedTabs(BasicEventArgs args);
		void SetManuallySelectedTab(MediaTabType mediaTabType);
		void SetManuallySelectedTabForEffect(EffectCategory effectCat);
		void ResetManuallySelectedTab();

		int SelectedTabIndex { get; }
		bool IsTabContainerAlreadyFull { get; }
		event EventHandler<SelectedTabChangedEventArgs> SelectedTabChanged;
	}
}
