/*
 * Click sound kinds, with Unknown as the last value, two.
 */
namespace WPFPropertiesPanel.ViewModel.CursorEffects
{
	public enum ClickSoundType
	{
		MouseClick = 0,
		LaptopClick = 1,
		Unknown = 2
	}

}
