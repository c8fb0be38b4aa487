/*
 * Tests how the hotspot view model turns its fields into host calls, and how it shows a hotspot
 * reported by the host. The view model gets a plain SelectionState, PanelDouble's panel, and one
 * EditorServices that stands in for three of its services. Take drains the recorded calls, so each
 * step of a test asserts only what that step sent.
 */
namespace WPFPropertiesPanel.Tests
{
    using System.Collections.Generic;
    using InteropDependencies.PropertiesPanel;
    using WPFCommonFiles;
    using WPFCommonFiles.DataTypes;
    using WPFPropertiesPanel.Effects;
    using WPFPropertiesPanel.ViewModel.VisualEffects;
    using Xunit;

    public class HotspotTests
    {
        /// <summary>
        /// The panel double whose void calls make up the record that Take reads and clears.
        /// </summary>
        private readonly PanelDouble _host = new PanelDouble();
        /// <summary>
        /// Its EditRate (30 by default) is what the frame part of a jump time is measured against.
        /// </summary>
        private readonly EditorServices _services = new EditorServices();
        private readonly Marker _intro = new Marker { Name = "Intro" };
        private readonly Marker _outro = new Marker { Name = "Outro" };
        /// <summary>
        /// Built in the constructor because it needs the fields above.
        /// </summary>
        private readonly HotspotViewModel _hotspot;

        public HotspotTests()
        {
            // The same EditorServices instance fills three of the view model's service parameters.
            _hotspot = new HotspotViewModel(new SelectionState(), _host.Panel, _services, _services, _services, new EffectModifier(_host.Panel));
        }

        /// <summary>
        /// Returns the calls so far and empties the list, so the next assertion sees only later
        /// calls.
        /// </summary>
        private string[] Take()
        {
            var calls = _host.Calls.ToArray();
            _host.Calls.Clear();
            return calls;
        }

        [Fact]
        public void EachJumpChoiceTellsTheHostItsTypeOrTarget()
        {
            _hotspot.HotspotJumpToURL = true;
            _hotspot.HotspotURLText = "example.com";
            Assert.Equal(new[] { "ChangeHotspotType Hotspot_JumpType_URL", "ChangeHotspotURL http://example.com" }, Take());
            Assert.Equal("http://example.com", _hotspot.HotspotURLText);

            // Text that cannot become an address stays in the field but is not sent.
            _hotspot.HotspotURLText = "   ";
            // Switching the URL jump off sends nothing by itself.
            _hotspot.HotspotJumpToURL = false;
            Assert.Empty(Take());
            Assert.Equal("   ", _hotspot.HotspotURLText);

            // The marker list must arrive before the marker jump, which then picks the first
            // marker, Intro.
            _hotspot.UpdateMarkerProperties(new MarkersEventArgs { Markers = new List<Marker> { _intro, _outro } });
            _hotspot.HotspotGoToMarker = true;
            Assert.Contains("ChangeHotspotGotoMarker Intro", Take());
            _hotspot.HotspotSelectedMarker = _outro;
            Assert.Contains("ChangeHotspotGotoMarker Outro", Take());

            // The frame jump sends the current time, all parts zero.
            _hotspot.HotspotGoToFrame = true;
            Assert.Contains("ChangeHotspotGotoTime 0 0 0", Take());
            _hotspot.HotspotClickToContinue = true;
            Assert.Equal(new[] { "ChangeHotspotType Hotspot_JumpType_Frame" }, Take());
        }

        [Fact]
        public void ATimePartSendsTheWholeTimeAndPartsOutOfRangeAreDropped()
        {
            // At 29.97 frames per second, the highest frame the test expects to be accepted is 28.
            _services.EditRate = 29.97;
            _hotspot.HotspotGotoFrameMinute = 2;
            // A second of 60 is out of range and sends nothing; 59 is accepted.
            _hotspot.HotspotGotoFrameSecond = 60;
            _hotspot.HotspotGotoFrameSecond = 59;
            _hotspot.HotspotGotoFrameFrame = 29;
            _hotspot.HotspotGotoFrameFrame = 28;
            _hotspot.HotspotGotoFrameMinute = -1;
            _hotspot.HotspotGotoFrameFrame = -1;

            // Each accepted part sends the full minute, second and frame; the rejected values 60,
            // 29 and both -1 leave no entry.
            Assert.Equal(new[] { "ChangeHotspotGotoTime 2 0 0", "ChangeHotspotGotoTime 2 59 0", "ChangeHotspotGotoTime 2 59 28" }, Take());
            Assert.Equal(new[] { 2, 59, 28 }, new[] { _hotspot.HotspotGotoFrameMinute, _hotspot.HotspotGotoFrameSecond, _hotspot.HotspotGotoFrameFrame });
        }

        [Fact]
        public void OptionsAndCommandsReachTheHostAndAMixedOptionSendsNothing()
        {
            // Setting an option to null, a mixed state, sends nothing, while True and False are
            // sent.
            _hotspot.HotspotPauseAtEnd = true;
            _hotspot.HotspotPauseAtEnd = null;
            _hotspot.HotspotOpenURLInNewTab = false;
            _hotspot.HotspotOpenURLInNewTab = null;
            _hotspot.TestHotspotCommand.Execute(null);
            _hotspot.HotspotCurrentPositionCommand.Execute(null);
            _hotspot.RevertHotspotCommand.Execute(null);

            Assert.Equal(new[] { "ChangeHotspotPauseAtEndValue True", "ChangeHotspotOpenInNewTab False", "TestHotspot", "HotspotCurrentPosition", "RevertHotSpot" }, Take());
        }

        [Fact]
        public void AHostUpdateShowsOneJumpAndSplitsItsTimeAtTheEditRate()
        {
            // At the default 30 fps, (75 * 30) + 12 = 2262 frames is 75 seconds and 12 frames,
            // shown as 1 minute, 15 seconds, 12 frames.
            _hotspot.UpdateHotspotProperties(new HotspotEventArgs
            {
                CurrentMarker = _intro,
                HotspotJumpType = HotspotJumpTypes.Hotspot_JumpType_Time,
                HotspotJumpTime = (75 * 30) + 12,
                HotspotJumpURL = "https://example.com",
                HotspotOpenInNewTab = true,
            });

            Assert.Equal(new[] { false, false, true, false }, Jumps());
            Assert.Equal(new[] { 1, 15, 12 }, new[] { _hotspot.HotspotGotoFrameMinute, _hotspot.HotspotGotoFrameSecond, _hotspot.HotspotGotoFrameFrame });
            Assert.Same(_intro, _hotspot.HotspotSelectedMarker);
            Assert.Equal("https://example.com", _hotspot.HotspotURLText);
            Assert.True(_hotspot.HotspotOpenURLInNewTab);
            // Pause at end is left out of these args and reads back as null.
            Assert.Null(_hotspot.HotspotPauseAtEnd);

            // A marker jump with no jump time sets all three time parts back to zero.
            _hotspot.UpdateHotspotProperties(new HotspotEventArgs { HotspotJumpType = HotspotJumpTypes.Hotspot_JumpType_Marker, CurrentMarker = _outro, HotspotPauseAtEnd = false });
            Assert.Equal(new[] { false, true, false, false }, Jumps());
            Assert.Same(_outro, _hotspot.HotspotSelectedMarker);
            Assert.False(_hotspot.HotspotPauseAtEnd);
            Assert.Equal(new[] { 0, 0, 0 }, new[] { _hotspot.HotspotGotoFrameMinute, _hotspot.HotspotGotoFrameSecond, _hotspot.HotspotGotoFrameFrame });
        }

        /// <summary>
        /// Order of the four jump choices that the tests compare: URL, marker, frame, click to
        /// continue.
        /// </summary>
        private bool[] Jumps() => new[] { _hotspot.HotspotJumpToURL, _hotspot.HotspotGoToMarker, _hotspot.HotspotGoToFrame, _hotspot.HotspotClickToContinue };


    }
}
