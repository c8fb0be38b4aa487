/*
 * Maps the eight compass directions to drop-shadow angles in degrees (0 is right, 90 down, 180
 * left, 270 up) and maps any angle back to the nearest of those directions. Both lookups read one
 * static table. The reverse lookup first normalizes the angle into the 0 to 360 range, then snaps
 * it to the nearest multiple of 45.
 */
using WPFCommonControls;
using WPFPropertiesPanel.DataTypes;
using System.Collections.Generic;
using System.Linq;

namespace WPFPropertiesPanel.Helpers
{
	public class DropShadowAngleToDirectionConverter : IDropShadowAngleToDirectionConverter
	{
		/// <summary>
		/// Built once per type and shared by all instances; it holds exactly one entry for each
		/// multiple of 45 from 0 to 315.
		/// </summary>
		private static readonly List<DropShadowAngle> _dropShadowAngleList = CreateDropShadowAngleList();

		private static List<DropShadowAngle> CreateDropShadowAngleList()
		{
			return new List<DropShadowAngle>
			{
				CreateDropShadowAngle(Direction.Up, 270),
				CreateDropShadowAngle(Direction.UpLeft, 225),
				CreateDropShadowAngle(Direction.UpRight, 315),
				CreateDropShadowAngle(Direction.Left, 180),
				CreateDropShadowAngle(Direction.Right, 0),
				CreateDropShadowAngle(Direction.Down, 90),
				CreateDropShadowAngle(Direction.DownLeft, 135),
				CreateDropShadowAngle(Direction.DownRight, 45)
			};
		}

		private static DropShadowAngle CreateDropShadowAngle(Direction direction, double angle)
		{
			return new DropShadowAngle
			{
				Direction = direction,
				Angle = angle
			};
		}

		public double GetAngleFromDirection(Direction direction)
		{
			// First throws InvalidOperationException if the direction has no entry in the table.
			return _dropShadowAngleList.Where(x => x.Direction == direction).Select(x => x.Angle).First();
		}

		public Direction GetClosestDirectionToAngle(double angle)
		{
			// C# remainder keeps the sign of the dividend, so -30 stays -30 and the next step
			// turns it into 330; 360 becomes 0.
			angle %= 360;
			if (angle < 0)
			{
				angle += 360;
			}

			double angleTolerance = 22.5;
			double angleMultiplier = 45;
			int directionsCount = 8;

			// Adding 22.5 before dividing by 45 rounds to the nearest sector: 330 gives 352.5 / 45
			// = 7.83, truncated to 7, so 315 (UpRight); 350 gives 8, which wraps to 0 (Right).
			double directionAngle = ((int)((angle + angleTolerance) / angleMultiplier) % directionsCount) * angleMultiplier;
			// Every result is an exact multiple of 45 in the table, so the exact double comparison
			// finds a match.
			return _dropShadowAngleList.Where(x => x.Angle == directionAngle).Select(x => x.Direction).FirstOrDefault();
		}
	}
}
