/*
 * Checks that the audio effect view models turn property changes into the expected host calls,
 * read from the Calls log of the shared EffectViewModelTests setup. Compression presets, emphasis
 * amount, ramps and reverts, and noise removal settings and profiles are each driven through
 * public properties and commands. Host refreshes are checked to update the view model's own state
 * without writing values back.
 */
namespace WPFPropertiesPanel.Tests
{
    using System.Linq;
    using InteropDependencies.Effects;
    using InteropDependencies.PropertiesPanel;
    using WPFPropertiesPanel.ViewModel.AudioEffects;
    using Xunit;

    public class AudioEffectTests : EffectViewModelTests
    {
        [Fact]
        public void ChoosingACompressionPresetWritesItsThreeValuesAsOneEdit()
        {
            // The same _host object fills the last four constructor parameters.
            var compression = new AudioCompressionViewModel(_panel.Panel, _setters, _modifier, _selection, _host, _host, _host, _host);
            // High writes ratio 20, threshold -30 and gain 19 inside one
            // StartControlEdit/EndControlEdit bracket, so the whole preset is a single edit.
            compression.VariationPreset = VariationPresets.High;
            Assert.Equal(new[]
            {
                "StartControlEdit TextInput",
                $"ChangeEffectDoublePropertyValue {PropertyType.AudioCompressionRatio} 20 Full",
                $"ChangeEffectDoublePropertyValue {PropertyType.AudioCompressionThreshold} -30 Full",
                $"ChangeEffectDoublePropertyValue {PropertyType.AudioCompressionGain} 19 Full",
                "EndControlEdit TextInput False"
            }, Calls);
        }

        [Fact]
        public void AHostRefreshSelectsThePresetItsValuesMatchWithoutWritingThemBack()
        {
            var compression = new AudioCompressionViewModel(_panel.Panel, _setters, _modifier, _selection, _host, _host, _host, _host);
            compression.Clear();

            // The panel's refresh sets the three values, then asks the view model for the preset.
            compression.Ratio = 5;
            compression.Threshold = -15;
            compression.Gain = 3;
            // Calls is cleared after the three setters, so only what UpdateVariationPreset does is
            // left; here 5, -15 and 3 match Low, and the values stay as they were.
            Calls.Clear();
            compression.UpdateVariationPreset();
            Assert.Equal(VariationPresets.Low, compression.VariationPreset);
            Assert.Equal(new[] { 5, -15, 3 }, new[] { compression.Ratio, compression.Threshold, compression.Gain });

            // Gain 4 matches no preset, so the view model falls back to Custom and writes nothing.
            compression.Gain = 4;
            Calls.Clear();
            compression.UpdateVariationPreset();
            Assert.Equal(VariationPresets.Custom, compression.VariationPreset);
            Assert.Empty(Calls);
        }

        [Fact]
        public void EmphasisAmountReachesTheHostAsAFractionAndRampsInTheirOwnTypes()
        {
            var emphasize = new AudioEmphasizeViewModel(_selection, _panel.Panel, _setters, _modifier, _host);
            // 50 in the panel reaches the host as 0.5. The ramp-in goes as a time property and the
            // ramp position as an int, with Inside sent as 2.
            emphasize.EmphasizeAmount = 50;
            emphasize.RampInTime = 1.5;
            emphasize.RampValue = emphasize.RampPositions.Single(p => p.Position == RampPosition.Inside).RampValue;
            Assert.Equal(new[]
            {
                $"ChangeEffectDoublePropertyValue {PropertyType.kPropertyAudioEmphasizeAmount} 0.5 Full",
                $"ChangeEffectTimePropertyValue {PropertyType.kPropertyAudioEmphasizeRampIn} 1.5 Full",
                $"ChangeEffectIntPropertyValue {PropertyType.kPropertyAudioEmphasizeRampPosition} 2 Full"
            }, Calls);
        }

        [Fact]
        public void EmphasisRevertAllRevertsItsFourPropertiesInOneCallAndEachFlagFollowsTheHost()
        {
            var emphasize = new AudioEmphasizeViewModel(_selection, _panel.Panel, _setters, _modifier, _host);
            // Reverting the emphasis sends all four properties in one RevertEffect call, while the
            // ramp-out command reverts only its own property.
            emphasize.RevertEmphasizeCommand.Execute(null);
            emphasize.RevertEmphasizeRampOutCommand.Execute(null);
            Assert.Equal(new[]
            {
                $"RevertEffect {EffectType.AudioEmphasize} {PropertyType.kPropertyAudioEmphasizeAmount},{PropertyType.kPropertyAudioEmphasizeRampIn}," +
                    $"{PropertyType.kPropertyAudioEmphasizeRampOut},{PropertyType.kPropertyAudioEmphasizeRampPosition} Full",
                $"RevertPropertyValue {PropertyType.kPropertyAudioEmphasizeRampOut} Full"
            }, Calls);

            // The host reports revertable properties under the names it reads them by.
            emphasize.UpdateRevertableProperties(new[] { PropertyType.AudioEmphasisRampInTime, PropertyType.AudioEmphasisRamp });
            // Only ramp-in and ramp position were reported, so those two flags are set and the
            // amount and ramp-out flags are cleared.
            Assert.Equal(new[] { false, true, false, true }, new[]
            {
                emphasize.IsEmphasizeAmountRevertable, emphasize.IsEmphasizeRampInRevertable,
                emphasize.IsEmphasizeRampOutRevertable, emphasize.IsEmphasizeRampPositionRevertable
            });
        }

        [Fact]
        public void NoiseSettingsAndProfilesReachTheHostAndAnAnalyzedProfileRevertsToAnAutomaticOne()
        {
            var noise = new NoiseRemovalViewModel(_panel.Panel, _setters, _modifier, _selection, _host, _host, _host, _host);
            // Sensitivity is written as the noise threshold property.
            noise.Sensitivity = 0.3;
            noise.Amount = 12;
            noise.UpdateNoiseTrainingType("analyzed");
            Assert.True(noise.IsNoiseTrainingTypeRevertable);
            // The analyzed profile is revertable, but the revert command stays disabled until the
            // panel answers true for CanGenerateNoiseRemovalProfile.
            Assert.False(noise.RevertAnalyzedTrainingCommand.CanExecute(null));

            _panel.Returns["CanGenerateNoiseRemovalProfile"] = true;
            Assert.True(noise.RevertAnalyzedTrainingCommand.CanExecute(null));
            // Reverting generates an automatic profile and the analyzed command generates an
            // analyzed one, each in its own kIsolateAudio edit.
            noise.RevertAnalyzedTrainingCommand.Execute(null);
            noise.AnalyzedTrainingCommand.Execute(null);
            Assert.Equal(new[]
            {
                $"ChangeEffectDoublePropertyValue {PropertyType.kPropertyNoiseEffectThreshold} 0.3 Full",
                $"ChangeEffectDoublePropertyValue {PropertyType.kPropertyNoiseEffectAmount} 12 Full",
                "StartControlEdit kIsolateAudio", "GenerateNoiseRemovalProfile kAutomatic", "EndControlEdit kIsolateAudio False",
                "StartControlEdit kIsolateAudio", "GenerateNoiseRemovalProfile kAnalyzed", "EndControlEdit kIsolateAudio False"
            }, Calls);

            // Reporting the automatic type clears the revertable flag.
            noise.UpdateNoiseTrainingType("automatic");
            Assert.False(noise.IsNoiseTrainingTypeRevertable);
        }
    }
}
