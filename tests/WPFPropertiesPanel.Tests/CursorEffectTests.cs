namespace WPFPropertiesPanel.Tests
{
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using InteropDependencies.Effects;
    using InteropDependencies.PropertiesPanel;
    using Prism.Events;
    using WPFCommonFiles;
    using WPFPropertiesPanel.Effects;
    using WPFPropertiesPanel.SelectionLogic;
    using WPFPropertiesPanel.ViewModel.Annotations;
    using WPFPropertiesPanel.ViewModel.CursorEffects;
    using Xunit;

    public class CursorEffectTests
    {
        private readonly PanelDouble _panel = new PanelDouble();
        private readonly EditorServices _host;
        private readonly GetPropertySetterProvider _setters;
        private readonly TimelineSelectionState _selection;
        private readonly EffectModifier _modifier;

        public CursorEffectTests()
        {
            _host = new EditorServices(_panel.Calls);
            _setters = new GetPropertySetterProvider(_host);
            _selection = new TimelineSelectionState(new CalloutSelectionStateViewModel(), _panel.Panel, new EventAggregator());
            _modifier = new EffectModifier(_panel.Panel);
        }

        private List<string> Calls => _panel.Calls;

        [Fact]
        public void MagnifierSoftnessGoesAsAFractionAndTheHostsEaseShowsUntilItIsRevertedToZero()
        {
            var magnify = new CursorMagnifyViewModel(_panel.Panel, _setters, _modifier, _selection, _host, _host, _host, _host);
            magnify.Softness = 25;
            Assert.Equal(new[] { $"ChangeEffectDoublePropertyValue {PropertyType.CursorMagnifySoftness} 0.25 Full" }, Calls);

            magnify.UpdateEaseInOutProperties(new EaseInOutEventArgs { CursorMagnifyEaseIn = 0.5, ColorTintEaseOut = 2 });
            Assert.Equal(0.5, magnify.EaseIn);
            Assert.True(magnify.IsEaseInRevertable);
            Assert.False(magnify.IsEaseOutRevertable);

            Calls.Clear();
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
            var program = new ProgramInfoGate { Root = "/program" };
            var sound = new LeftClickSoundViewModel(_panel.Panel, _setters, program, _modifier, _selection, _host, _host, _host, _host);
            var laptop = sound.ClickSounds.Last().FileName;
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
