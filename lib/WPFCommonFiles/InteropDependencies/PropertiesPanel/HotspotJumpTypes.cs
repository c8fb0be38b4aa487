namespace InteropDependencies.PropertiesPanel
{
    /// <summary>
    /// Where a hotspot takes the viewer: a web address, a marker, a time, or on to the next frame (click to continue).
    /// </summary>
    public enum HotspotJumpTypes
    {
        Hotspot_JumpType_Frame,
        Hotspot_JumpType_URL,
        Hotspot_JumpType_Marker,
        Hotspot_JumpType_Time
    }
}
