/*
 * Maps drop shadow directions to angles, and maps angles to the nearest direction.
 */
using WPFCommonControls;

namespace WPFPropertiesPanel.Helpers
{
	public interface IDropShadowAngleToDirectionConverter
	{
		double GetAngleFromDirection(Direction direction);
		Direction GetClosestDirectionToAngle(double angle);
	}
}
