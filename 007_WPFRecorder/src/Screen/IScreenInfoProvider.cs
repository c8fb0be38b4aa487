/*
 * Declares a contract that supplies the virtual-screen bounds and one rectangle per monitor.
 */
using ObsaDex.Win32;
using System.Collections.Generic;

namespace WPFRecorder.Screen
{
    public interface IScreenInfoProvider
    {
        RECT VirtualScreenBounds { get; }
        List<RECT> Monitors { get; }
    }
}
