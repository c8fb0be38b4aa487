using WPFCommonControls;

namespace WPFPropertiesPanel.DataTypes
{
/// <summary>
/// This is needed because the angle value goes from -180 to 180 but with two 0's 
/// thus a custom data type was created rather than changing the trackbar
/// </summary>
    public class DropShadowAngle
    {
        /// <summary>
        /// Direction tells apart angles that share the same numeric value, since the range has two
        /// zeros.
        /// </summary>
        public Direction Direction { get; set; }

        public double Angle { get; set; }
        public DropShadowAngle()
        {
        }
    }
}
