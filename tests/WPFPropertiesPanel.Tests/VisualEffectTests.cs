/*
 * Checks the visual effect view models and ClipSpeedViewModel against the panel double. Glow,
 * colour adjustment, rounded corners and media matte share one EffectModifier, SelectionState,
 * EditorServices and GetPropertySetterProvider. Each edit therefore reaches the host as a recorded
 * call naming the property, its value in host units and the setter chosen from EditorServices.
 * Host updates flow the other way through the Update methods, which set eases and revert flags.
 * Clip speed ties the speed to a duration in frames at the edit rate, shown as minutes, seconds
 * and frames.
 */
namespace WPFPropertiesPanel.Tests
{
    using System.Collections.Generic;
    using System.Linq;
    using InteropDependencies.Effects;
    using InteropDependencies.PropertiesPanel;
    using WPFCommonFiles;
    using WPFPropertiesPanel.Effects;
    using WPFPropertiesPanel.ViewModel.VisualEffects;
    using Xunit;

    public class VisualEffectTests
    {
        private readonly PanelDouble _host = new PanelDouble();
        /// <summary>
        /// Fills two constructor slots of each view model, so turning EditAllAnimations on here
        /// changes the setter all four use.
        /// </summary>
        private readonly EditorServices _services = new EditorServices();
        private readonly GlowViewModel _glow;
        private readonly ColorAdjustmentViewModel _adjust;
        private readonly RoundedCornersViewModel _corners;
        private readonly MediaMatteViewModel _matte;

        public VisualEffectTests()
        {
            // Reads _services, which is why the setter in the calls switches from Full to
            // Settings.
            var setters = new GetPropertySetterProvider(_services);
            var selection = new SelectionState();
            var modifier = new EffectModifier(_host.Panel);
            _glow = new GlowViewModel(modifier, selection, _services, _services, _host.Panel, setters);
            _adjust = new ColorAdjustmentViewModel(selection, _host.Panel, setters, _services, modifier, _services);
            _corners = new RoundedCornersViewModel(selection, _host.Panel, setters, _services, modifier, _services);
            _matte = new MediaMatteViewModel(modifier, selection, _services, _services, _host.Panel, setters);
        }

        [Fact]
        public void EffectEditsReachTheHostInItsUnitsWithTheSetterOfTheEditMode()
        {
            _glow.Intensity = 50;
            // A repeated value sends nothing.
            _glow.Intensity = 50;
            // Contrast -25 arrives as 0.75, while brightness -30 below arrives as -0.3, so
            // contrast is offset by 1 and brightness is only scaled by 1/100; intensity 50 becomes
            // 0.5.
            _adjust.ColorAdjustmentContrast = -25;
            _corners.CornerRoundingTopLeft = true;
            // The corner flag is sent as a double, 1 and then 0.
            _corners.CornerRoundingTopLeft = false;
            // The matte mode is sent as an int.
            _matte.Mode = 3;
            _services.EditAllAnimations = true;
            _adjust.ColorAdjustmentBrightness = -30;
            // Eases are sent by effect type through ChangeEffectEaseIn, with no setter.
            _glow.GlowEaseIn = 1.5;

            Assert.Equal(new[]
            {
                $"ChangeEffectDoublePropertyValue {PropertyType.GlowIntensity} 0.5 Full",
                $"ChangeEffectDoublePropertyValue {PropertyType.COLOR_ADJUSTMENT_CONTRAST_AMOUNT} 0.75 Full",
                $"ChangeEffectDoublePropertyValue {PropertyType.RoundedCornersRoundingTopLeftFlag} 1 Full",
                $"ChangeEffectDoublePropertyValue {PropertyType.RoundedCornersRoundingTopLeftFlag} 0 Full",
                $"ChangeEffectIntPropertyValue {PropertyType.MediaMatteModeValue} 3 Full",
                $"ChangeEffectDoublePropertyValue {PropertyType.COLOR_ADJUSTMENT_BRIGHTNESS_AMOUNT} -0.3 Settings",
                $"ChangeEffectEaseIn {EffectType.Glow} 1.5",
            }, _host.Calls);
        }

        [Fact]
        public void HostUpdatesShowTheEasesAndTheRevertFlagsReportedUnderEitherName()
        {
            _glow.UpdateGlowEaseInOutProperties(new EaseInOutEventArgs { GlowEaseIn = 0.5 });
            Assert.Equal(0.5, _glow.GlowEaseIn);
            // Only the ease-in was given, so only it counts as revertable.
            Assert.True(_glow.IsGlowEaseInRevertable);
            Assert.False(_glow.IsGlowEaseOutRevertable);
            // 1e-10 counts as no ease, so only the ease-out of 2 is revertable.
            _matte.UpdateEaseInOutProperties(new EaseInOutEventArgs { MediaMatteEaseIn = 1e-10, MediaMatteEaseOut = 2 });
            Assert.False(_matte.IsEaseInRevertable);
            Assert.True(_matte.IsEaseOutRevertable);

            // The host reports what it reads: the names PPVM reads values under.
            var revertable = new List<PropertyType> { PropertyType.GlowRadius, PropertyType.RoundedCornersOptionBottomRight, PropertyType.Contrast, PropertyType.MediaMatteMode };
            _glow.UpdateGlowRevertableProperties(revertable);
            _corners.UpdateRoundedCornersRevertableProperties(revertable);
            _adjust.UpdateColorAdjustmentRevertableProperties(revertable);
            _matte.UpdateRevertableProperties(revertable);
            Assert.Equal(new[] { false, true }, new[] { _glow.IsIntensityRevertable, _glow.IsRadiusRevertable });
            Assert.Equal(new[] { true, false }, new[] { _corners.IsCornerRoundingCornersRevertable, _corners.IsCornerRoundingRadiusRevertable });
            Assert.Equal(new[] { false, true, false }, new[] { _adjust.ColorAdjustmentBrightnessRevertable, _adjust.ColorAdjustmentContrastRevertable, _adjust.ColorAdjustmentSaturationRevertable });
            Assert.Equal(new[] { false, true }, new[] { _matte.IsIntensityRevertable, _matte.IsModeRevertable });

            // An empty list clears the flag that was set before.
            _corners.UpdateRoundedCornersRevertableProperties(new List<PropertyType>());
            Assert.False(_corners.IsCornerRoundingCornersRevertable);
        }

        [Fact]
        public void ASpeedChangeReachesTheHostAndTheDurationFollowsAtTheEditRate()
        {
            // 1800 frames at 30 per second is 60 s. Speed 2 halves that to 900 frames, or 30 s,
            // shown as 0 min 30 s 0 frames, and any speed other than 1 shows the revert button.
            var speed = ClipSpeed(30, 1800);
            speed.ClipSpeedValue = 2;
            Assert.Equal(900, speed.MediaDurationFrames);
            Assert.Equal(30.0, speed.MediaDurationSeconds);
            Assert.Equal(new int?[] { 0, 30, 0 }, new[] { speed.MediaDurationMinutesPart, speed.MediaDurationSecondsPart, speed.MediaDurationFramesPart });
            Assert.True(speed.ShowClipSpeedRevertButton);

            // A speed of 0 sends nothing; revert then sends 1 and restores 1800 frames, shown as 1
            // min 0 s 0 frames.
            speed.ClipSpeedValue = 0;
            speed.RevertClipSpeedCommand.Execute(null);
            Assert.Equal(1800, speed.MediaDurationFrames);
            Assert.Equal(new int?[] { 1, 0, 0 }, new[] { speed.MediaDurationMinutesPart, speed.MediaDurationSecondsPart, speed.MediaDurationFramesPart });
            Assert.False(speed.ShowClipSpeedRevertButton);
            Assert.Equal(new[] { "ChangeClipSpeedValue 2", "ChangeClipSpeedValue 1" }, _host.Calls);
        }

        [Fact]
        public void EditingOnePartOfTheDurationSetsTheSpeedThatGivesTheWholeDuration()
        {
            // 1500 frames at 25 per second is one minute, with parts 1, 0, 0.
            var speed = ClipSpeed(25, 1500);
            speed.ClipSpeedValue = 1;
            // A duration of no frames has no speed, so it is left alone.
            speed.MediaDurationMinutesPart = 0;
            Assert.Equal(1, speed.ClipSpeedValue);

            // 1 min 30 s at 25 per second is 2250 frames, so the speed becomes 1500 / 2250.
            speed.MediaDurationSecondsPart = 30;
            Assert.Equal(2250, speed.MediaDurationFrames);
            Assert.Equal(1500 / 2250.0, speed.ClipSpeedValue, 12);
            // 0 min 30 s is 750 frames, which gives a speed of exactly 2; adding 5 frames then
            // gives 755.
            speed.MediaDurationMinutesPart = 0;
            Assert.Equal(750, speed.MediaDurationFrames);
            speed.MediaDurationFramesPart = 5;
            Assert.Equal(755, speed.MediaDurationFrames);

            Assert.Equal(new int?[] { 0, 30, 5 }, new[] { speed.MediaDurationMinutesPart, speed.MediaDurationSecondsPart, speed.MediaDurationFramesPart });
            Assert.Equal(1500 / 755.0, speed.ClipSpeedValue, 12);
            // The four calls come from speeds 1, 1500/2250, 2 and 1500/755; the ignored zero edit
            // adds none, so the third call is the exact 2.
            Assert.Equal(4, _host.Calls.Count(call => call.StartsWith("ChangeClipSpeedValue ")));
            Assert.Equal("ChangeClipSpeedValue 2", _host.Calls[2]);
        }

        /// <summary>
        /// Each clip speed gets its own SelectionState and EditorServices at the given edit rate
        /// but shares the host double, so its calls land in _host.Calls; the original duration is
        /// set after construction.
        /// </summary>
        private ClipSpeedViewModel ClipSpeed(double editRate, long originalFrames) =>
            new ClipSpeedViewModel(new SelectionState(), _host.Panel, new EditorServices { EditRate = editRate }, new EffectModifier(_host.Panel)) { ClipSpeedOriginalDurationFrames = originalFrames };



    }
}
