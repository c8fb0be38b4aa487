namespace ObsaDex.Win32
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// The Win32 RECT structure: edges in pixels.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct RECT
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;
    }
}
