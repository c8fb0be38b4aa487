/*
 * Creates a hard link by calling the Win32 CreateHardLinkW function directly and turning a false
 * return into a Win32Exception that carries the error code the call left behind.
 */
namespace SharedManagedTypes.IOHelpers
{
    using System;
    using System.ComponentModel;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Makes hard links with the system call; a failure throws with the system's error.
    /// </summary>
    public class HardLink : IHardLink
    {
        public void CreateHardLink(string newFileName, string existingFileName)
        {
            if (!NativeMethods.CreateHardLink(newFileName, existingFileName, IntPtr.Zero))
            {
                // GetLastWin32Error holds this call's code only because the import sets
                // SetLastError, and it is read straight after the call so that no later call can
                // replace it.
                throw new Win32Exception(Marshal.GetLastWin32Error());
            }
        }

        private static class NativeMethods
        {
            [DllImport("kernel32.dll", EntryPoint = "CreateHardLinkW", CharSet = CharSet.Unicode, SetLastError = true)]
            [return: MarshalAs(UnmanagedType.Bool)]
            public static extern bool CreateHardLink(string lpFileName, string lpExistingFileName, IntPtr lpSecurityAttributes);
        }
    }
}
