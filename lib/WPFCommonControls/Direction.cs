namespace WPFCommonControls
{
    /// <summary>
    /// A direction picked on a compass control: the eight directions, none, or automatic.
    /// </summary>
    public enum Direction
    {
        None,
        Auto,
        Up,
        UpRight,
        Right,
        DownRight,
        Down,
        DownLeft,
        Left,
        UpLeft,
        Three
    }
}
