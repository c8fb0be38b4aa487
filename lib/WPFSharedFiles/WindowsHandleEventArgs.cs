namespace WPFSharedFiles
{
    using System;

    /// <summary>
    /// Carries a native window handle; IntPtr.Zero when the window is gone.
    /// </summary>
    public class WindowsHandleEventArgs : EventArgs
    {
        public WindowsHandleEventArgs(IntPtr handle)
        {
            Handle = handle;
        }

        public IntPtr Handle { get; }
    }
}
