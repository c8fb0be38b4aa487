namespace Theming.Colors
{
    /// <summary>
    /// Makes the colour palettes of the current theme for the colour pickers; handed in by the
    /// editor and passed on to the views.
    /// </summary>
    public interface IThemeColorPaletteFactory
    {
    }
}
