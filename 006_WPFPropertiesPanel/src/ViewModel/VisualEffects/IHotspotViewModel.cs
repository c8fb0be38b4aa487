/*
 * Declares the bindable hotspot settings: four action flags and a go-to time split into minute,
 * second and frame. The URL text is read-only, and providers for timeline length and project edit
 * rate are exposed. Update methods take hotspot and marker event data.
 */
using WPFCommonFiles;
using WPFCommonFiles.ProjectEditRate;

namespace WPFPropertiesPanel.ViewModel.VisualEffects
{
    public interface IHotspotViewModel
    {
        ITimelineLengthViewModel TimelineLengthViewModel { get; }
        IProjectEditRateProvider ProjectEditRateProvider { get; }
        bool HotspotClickToContinue { get; set; }
        bool HotspotGoToFrame { get; set; }
        bool HotspotGoToMarker { get; set; }
        bool HotspotJumpToURL { get; set; }
        int HotspotGotoFrameMinute { get; set; }
        int HotspotGotoFrameSecond { get; set; }
        int HotspotGotoFrameFrame { get; set; }
        /// <summary>
        /// Read-only here; the interface declares no setter.
        /// </summary>
        string HotspotURLText { get; }

        void UpdateHotspotProperties(HotspotEventArgs args);
        void UpdateMarkerProperties(MarkersEventArgs args);
    }
}
