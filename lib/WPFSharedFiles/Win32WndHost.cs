/*
 * WPF calls BuildWindowCore when the host needs its native window and DestroyWindowCore when it is
 * torn down. The window is a child of the WPF parent, made from the built-in "static" class at the
 * size fixed in the constructor, and the handle event is raised during each step.
 */
namespace WPFSharedFiles
{
    using System;
    using System.Runtime.InteropServices;
    using System.Windows.Interop;

    /// <summary>
    /// Hosts a plain native child window of a given size in WPF, for native code to draw into.
    /// HostHandleChanged tells the handle when the window is made and IntPtr.Zero when it is
    /// destroyed.
    /// </summary>
    public class Win32WndHost : HwndHost
    {
        private const int WS_CHILD = 0x40000000;
        private const int WS_VISIBLE = 0x10000000;
        private const int WS_CLIPCHILDREN = 0x02000000;

        private readonly int _width;
        private readonly int _height;

        public Win32WndHost(int width, int height)
        {
            _width = width;
            _height = height;
        }

        public event EventHandler<WindowsHandleEventArgs> HostHandleChanged;

        protected override HandleRef BuildWindowCore(HandleRef hwndParent)
        {
            // Child and visible, so it shows inside the parent at 0,0 at once; WS_CLIPCHILDREN
            // keeps this window's own painting out of any child windows placed inside it.
            IntPtr handle = CreateWindowEx(0, "static", string.Empty, WS_CHILD | WS_VISIBLE | WS_CLIPCHILDREN,
                                           0, 0, _width, _height, hwndParent.Handle, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero);
            // Raised before the handle is returned to WPF, so a subscriber receives it while the
            // host is still being built.
            HostHandleChanged?.Invoke(this, new WindowsHandleEventArgs(handle));
            return new HandleRef(this, handle);
        }

        protected override void DestroyWindowCore(HandleRef hwnd)
        {
            DestroyWindow(hwnd.Handle);
            // Raised after DestroyWindow, with IntPtr.Zero, so subscribers stop using the old
            // handle.
            HostHandleChanged?.Invoke(this, new WindowsHandleEventArgs(IntPtr.Zero));
        }

        [DllImport("user32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern IntPtr CreateWindowEx(int exStyle, string className, string windowName, int style,
                                                    int x, int y, int width, int height,
                                                    IntPtr parent, IntPtr menu, IntPtr instance, IntPtr param);

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool DestroyWindow(IntPtr hwnd);
    }
}
