/*
 * Checks cursor effect view models against the recorded host calls. It covers magnifier softness,
 * ease and reverts, the click warp's show-before flag, and the click sound choice, volume and
 * preview.
 */
namespace WPFPropertiesPanel.Tests
{
    using System.IO;
    using System.Linq;
    using InteropDependencies.Effects;
    using InteropDependencies.PropertiesPanel;
    using WPFCommonFiles;
    using WPFPropertiesPanel.ViewModel.CursorEffects;
    using Xunit;

    public class CursorEffectTests : EffectViewModelTests
    {
        [Fact]
        public void MagnifierSoftnessGoesAsAFractionAndTheHostsEaseShowsUntilItIsRevertedToZero()
        {
            var magnify = new CursorMagnifyViewModel(_panel.Panel, _setters, _modifier, _selection, _host, _host, _host, _host);
            // 25 in the panel reaches the host as 0.25.
            magnify.Softness = 25;
            Assert.Equal(new[] { $"ChangeEffectDoublePropertyValue {PropertyType.CursorMagnifySoftness} 0.25 Full" }, Calls);

            // Only the magnifier's own ease-in is taken. The colour tint's ease-out belongs to
            // another effect, so the magnifier's ease-out stays not revertable.
            magnify.UpdateEaseInOutProperties(new EaseInOutEventArgs { CursorMagnifyEaseIn = 0.5, ColorTintEaseOut = 2 });
            Assert.Equal(0.5, magnify.EaseIn);
            Assert.True(magnify.IsEaseInRevertable);
            Assert.False(magnify.IsEaseOutRevertable);

            Calls.Clear();
            // Reverting ease-in sets it to 0 through ChangeEffectEaseIn, and RevertAll reverts the
            // four magnifier properties in one call without touching the ease.
            magnify.RevertEaseInCommand.Execute(null);
            magnify.RevertAllCommand.Execute(null);
            Assert.Equal(new[]
            {
                $"ChangeEffectEaseIn {EffectType.CursorMagnify} 0",
                $"RevertEffect {EffectType.CursorMagnify} {PropertyType.CursorMagnifyCircleSize},{PropertyType.CursorMagnifyZoom}," +
                    $"{PropertyType.CursorMagnifyShadow},{PropertyType.CursorMagnifySoftness} Full"
            }, Calls);
        }

        [Fact]
        public void WarpShowBeforeTravelsAsTheRingBurstNumbersAndAnUnknownStateSendsNothing()
        {
            var warp = new LeftClickWarpViewModel(_panel.Panel, _setters, _modifier, _selection, _host, _host, _host, _host);
            // true is sent as 25 and false as 100; null sends nothing.
            warp.ShouldShowBefore = true;
            warp.ShouldShowBefore = null;
            warp.ShouldShowBefore = false;
            Assert.Equal(new[]
            {
                $"ChangeEffectDoublePropertyValue {PropertyType.ClickWarpShouldShowBefore} 25 Full",
                $"ChangeEffectDoublePropertyValue {PropertyType.ClickWarpShouldShowBefore} 100 Full"
            }, Calls);
        }

        [Fact]
        public void AClickSoundChoiceIsOneEditAndItsPreviewPlaysFromTheSoundFolderAtTheShownVolume()
        {
            // The preview path is built from the sound folder under this root.
            var program = new ProgramInfoGate { Root = "/program" };
            var sound = new LeftClickSoundViewModel(_panel.Panel, _setters, program, _modifier, _selection, _host, _host, _host, _host);
            // The last listed click sound is used, and its file name appears in the expected call
            // text below.
            var laptop = sound.ClickSounds.Last().FileName;
            // Before a sound is chosen there is nothing to preview.
            sound.PreviewCommand.Execute(null);
            // Choosing the file is one edit; volume 80 goes to the host as 0.8, and the preview
            // uses the same 0.8.
            sound.FileName = laptop;
            sound.Volume = 80;
            sound.PreviewCommand.Execute(null);
            Assert.Equal(new[]
            {
                "StartControlEdit LeftClickSoundFileName",
                $"ChangeEffectStringPropertyValue {PropertyType.LeftClickSoundFileName} laptop_click_single.wav Full",
                "EndControlEdit LeftClickSoundFileName False",
                $"ChangeEffectDoublePropertyValue {PropertyType.LeftClickSoundVolume} 0.8 Full",
                $"PreviewClickSound {Path.Combine(program.GetMediaFolderForSoundFX(), laptop)} 0.8"
            }, Calls);
        }
    }
}
