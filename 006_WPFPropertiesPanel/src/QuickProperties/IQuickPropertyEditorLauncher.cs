/*
 * Single entry point that launches the quick property editor.
 */
namespace WPFPropertiesPanel.QuickProperties
{
	public interface IQuickPropertyEditorLauncher
	{
		void Launch();
	}
}
