/*
 * Carries the hotspot's jump settings: a jump type, time, URL and marker. Opening in a new tab and
 * pausing at the end are nullable bools, so null stays distinct from false.
 */
namespace WPFCommonFiles
{
    using System;
    using InteropDependencies.PropertiesPanel;
    using WPFCommonFiles.DataTypes;

    /// <summary>
    /// The selected hotspot's jump target and options.
    /// </summary>
    public class HotspotEventArgs : EventArgs
    {
        public Marker CurrentMarker { get; set; }

        public long HotspotJumpTime { get; set; }

        public HotspotJumpTypes HotspotJumpType { get; set; }

        public string HotspotJumpURL { get; set; }

        public bool? HotspotOpenInNewTab { get; set; }

        public bool? HotspotPauseAtEnd { get; set; }
    }
}
