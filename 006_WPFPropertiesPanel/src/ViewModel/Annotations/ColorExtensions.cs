/*
 * Adds an extension that copies a WPF colour's red, green and blue channels and forces alpha to
 * 255, fully opaque.
 */
using System.Windows.Media;

namespace WPFPropertiesPanel.ViewModel.Annotations
{
    public static class ColorExtensions
    {
        public static Color AsOpaqueColor(this Color color)
        {
            return new Color()
            {
                A = 255,
                R = color.R,
                G = color.G,
                B = color.B
            };
        }
    }
}
