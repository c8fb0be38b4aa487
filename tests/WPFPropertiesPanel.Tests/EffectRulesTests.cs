/*
 * Tests the rules of the effect helpers, the annotation preset command, the quick-property
 * resolver and the device-frame list. Each test drives a real panel class against PanelDouble's
 * IPropertiesPanel proxy. It then compares the strings the proxy recorded for void calls, or the
 * values it handed back. The device-frame test builds real folders under a fresh temporary root
 * and removes them afterwards.
 */
namespace WPFPropertiesPanel.Tests
{
    using System;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using InteropDependencies.Annotations;
    using InteropDependencies.Effects;
    using InteropDependencies.PropertiesPanel;
    using InteropDependencies.QuickProperties;
    using ObsaDex.ExtensibilityFramework.Product;
    using Prism.Events;
    using SystemInterface.IO;
    using Theming.Colors;
    using WPFCommonFiles.Analytics;
    using WPFCommonFiles.Fonts;
    using WPFCommonFiles.Interfaces;
    using WPFCommonFiles.QuickProperties;
    using WPFCommonFiles.ViewModel;
    using WPFCommonFiles.Wrappers;
    using WPFPropertiesPanel.DeviceFrames;
    using WPFPropertiesPanel.Effects;
    using WPFPropertiesPanel.Presets;
    using WPFPropertiesPanel.QuickProperties;
    using WPFPropertiesPanel.SelectionLogic;
    using WPFPropertiesPanel.ViewModel.Annotations;
    using Xunit;

    public class EffectRulesTests
    {
        /// <summary>
        /// A new double for each test, since xUnit creates a fresh instance of the class per test
        /// method.
        /// </summary>
        private readonly PanelDouble _host = new PanelDouble();

        [Fact]
        public void RevertsReachTheHostWithTheRevertSetterOfTheEditAllAnimationsMode()
        {
            // With EditAllAnimations on, the provider picks the Settings setter, which shows as
            // the last word of each expected revert call.
            var reverter = new PropertyReverter(_host.Panel, new GetPropertySetterProvider(new EditorServices { EditAllAnimations = true }));

            // Only the ColorTint revert appears in the expected record.
            reverter.RevertEffect(EffectType.ColorTint);
            reverter.RevertEffect(EffectType.DropShadow);
            reverter.RevertPropertyCommand.Execute(PropertyType.Opacity);
            reverter.RevertPropertiesCommand.Execute(new[] { PropertyType.PositionX, PropertyType.PositionY });
            reverter.RevertCalloutProperty(PropertyType.CalloutTextBGColor, CalloutType.Highlight);
            // The ease-in and ease-out reverts carry no setter in what the host receives.
            reverter.RevertEaseInCommand.Execute(EffectType.Glow);
            reverter.RevertEaseOutCommand.Execute(EffectType.Glow);

            // PanelDouble writes an enumerable argument as its items joined by commas, so the
            // tint's property list is built the same way here.
            var tint = string.Join(",", PropertyComponentsProvider.EffectTypeToEffectProperties[EffectType.ColorTint]);
            Assert.Equal(new[]
            {
                $"RevertEffect {EffectType.ColorTint} {tint} Settings",
                $"RevertPropertyValue {PropertyType.Opacity} Settings",
                $"RevertPropertyValues {PropertyType.PositionX},{PropertyType.PositionY} Settings",
                $"RevertCalloutSectionPropertyValue {PropertyType.CalloutTextBGColor} Highlight Settings",
                $"RevertEffectEaseIn {EffectType.Glow}",
                $"RevertEffectEaseOut {EffectType.Glow}"
            }, _host.Calls);
        }

        [Fact]
        public void DeletingAnEffectRemovesEveryEffectOfItsType()
        {
            // One call that names the type, rather than one call per effect.
            new EffectModifier(_host.Panel).DeleteEffectCommand.Execute(EffectType.Border);
            Assert.Equal(new[] { $"RemoveEffectsOfType {EffectType.Border}" }, _host.Calls);
        }

        [Fact]
        public void TheBypassToggleSendsTheOppositeOfTheStateReadBackFromTheHost()
        {
            // The double answers IsAllEffectsOfTypeBypassed from Returns by method name, and
            // UpdateIsBypassed copies that answer into IsBypassed.
            var bypass = new BypassableEffectViewModel(_host.Panel, EffectType.Glow);
            _host.Returns["IsAllEffectsOfTypeBypassed"] = true;
            bypass.UpdateIsBypassed();
            Assert.True(bypass.IsBypassed);
            // Read back as bypassed, so the toggle sends False; after the host answers false, it
            // sends True.
            bypass.SetBypassAttributeValuesCommand.Execute(null);

            _host.Returns["IsAllEffectsOfTypeBypassed"] = false;
            bypass.UpdateIsBypassed();
            bypass.SetBypassAttributeValuesCommand.Execute(null);
            Assert.Equal(new[] { $"SetEffectBypassAttributeValues {EffectType.Glow} False", $"SetEffectBypassAttributeValues {EffectType.Glow} True" }, _host.Calls);
        }

        [Fact]
        public void AnAnnotationPresetIsMadeOnlyOutsideAMultiselectAndIsCounted()
        {
            // Starts in a multiselect, where the preset command must be unavailable.
            var selection = new TimelineSelectionState(new CalloutSelectionStateViewModel(), _host.Panel, new EventAggregator()) { Multiselect = true };
            var analytics = new Analytics();
            var preset = new PresetableAnnotationViewModel(_host.Panel, selection, analytics);
            Assert.False(preset.MakeAnnotationPresetCommand.CanExecute(null));

            selection.Multiselect = false;
            Assert.True(preset.MakeAnnotationPresetCommand.CanExecute(null));
            preset.MakeAnnotationPresetCommand.Execute(null);
            Assert.Equal(new[] { "MakeAnnotationPreset" }, _host.Calls);
            // The analytics counter goes up once for the one preset made.
            Assert.Equal(1, analytics.Presets);
        }

        [Fact]
        public void QuickPropertiesOfTheSameShapeAreUpdatedInPlaceAndAnyOtherShapeIsRebuilt()
        {
            // Dependencies that these paths do not use are proxies that answer every query with
            // null or the default of its type.
            var creator = new QuickPropertyViewModelCreator(_host.Panel, Fake<IFontFamilyCollectionExtender>(), Fake<IHistoryFreezer>(), Fake<IColorPickerStateViewModel>(),
                Fake<IQuickProperties>(), Fake<IThemingFontsCollection>(), Fake<IThemeColorPaletteFactory>(), Fake<IEditingAnalyticsEventTracker>(),
                Fake<IFeatureSwitchAppContext>(), Fake<IQuickPropertyEditorThemeResourcesViewModelFactory>(), Fake<IOpenFileDialogWrapper>());
            var resolver = new QuickPropertyViewModelResolver(creator);
            var shown = new ObservableCollection<BaseQuickPropertyViewModel>();

            // Only the visual property asks the host for a thumbnail, at 133 by 75 for the
            // 1920x1080 media set in Visual.
            resolver.BuildQuickPropertyViewModels(shown, new BaseQuickProperty[] { Visual("Logo", "/media/a.png"), Audio("Music") });
            var first = shown.ToList();
            Assert.Equal(new[] { "Logo", "Music" }, shown.Select(vm => vm.Label));
            Assert.Equal(new[] { "LoadThumbnailForFile /media/a.png QuickProperties_VisualPropertyThumbnail 133 75" }, _host.Calls);

            // Same shapes in the same order (visual, then audio), so the test expects the same
            // instances, with new labels and file paths and a fresh thumbnail request.
            resolver.BuildQuickPropertyViewModels(shown, new BaseQuickProperty[] { Visual("Brand", "/media/b.png"), Audio("Voice") });
            Assert.Equal(first, shown);
            Assert.Equal(new[] { "Brand", "Voice" }, shown.Select(vm => vm.Label));
            Assert.Equal("/media/b.png", ((QuickPropertiesVisualViewModel)shown[0]).FilePath);
            Assert.EndsWith("/media/b.png QuickProperties_VisualPropertyThumbnail 133 75", _host.Calls.Last());

            // Order swapped, so none of the old instances may remain, and the rebuilt ones are
            // indexed 0 and 1 by position.
            resolver.BuildQuickPropertyViewModels(shown, new BaseQuickProperty[] { Audio("Voice"), Visual("Brand", "/media/b.png") });
            Assert.IsType<QuickPropertiesAudioViewModel>(shown[0]);
            Assert.DoesNotContain(shown, first.Contains);
            Assert.Equal(new[] { 0, 1 }, shown.Select(vm => vm.Index));
        }

        [Fact]
        public void TheFrameListHoldsTheBuiltInFramesThenTheDownloadedOnesThatTheHostCanRead()
        {
            // A unique root for each run, so leftovers from another run cannot show up in the
            // list.
            var gate = new ProgramInfoGate { Root = Path.Combine(Path.GetTempPath(), "framelist-" + Guid.NewGuid().ToString("N")) };
            // The UI culture is saved because the test changes it and restores it in finally.
            var culture = Thread.CurrentThread.CurrentUICulture;
            try
            {
                // The built-in folder gets one video and one text file, and only the video is
                // expected in the list.
                File.WriteAllText(Path.Combine(Directory.CreateDirectory(gate.GetDeviceFrameFolder()).FullName, "phone.mp4"), "");
                File.WriteAllText(Path.Combine(gate.GetDeviceFrameFolder(), "notes.txt"), "");
                // The host reports caching failed only when the first argument is "broken.mp4". A
                // display name is the first argument followed by the file name without its
                // extension.
                var host = Fake<IPropertiesPanel>((name, args) =>
                    name == "CacheDeviceFrameMetaDataForFile" ? (object)((string)args[0] != "broken.mp4") :
                    name == "GetDeviceFrameDisplayName" ? args[0] + Path.GetFileNameWithoutExtension((string)args[1]) : null);
                var populator = new DeviceFramePopulator(new DirectoryWrap(), host, gate);
                // Set after the populator is built, so the culture counts when the frames are
                // listed, not when the populator is constructed.
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("de-DE");

                // The downloaded folder does not exist before the first import.
                Assert.Equal(new[] { "DEU:phone" }, populator.PopulateDeviceFrames().Select(f => f.Name));

                // With de-DE the host's first argument is "DEU:", giving "DEU:tablet";
                // "broken.mp4" is dropped because caching it fails.
                var downloaded = Directory.CreateDirectory(gate.GetDownloadedDeviceFrameFolder()).FullName;
                File.WriteAllText(Path.Combine(downloaded, "tablet.mp4"), "");
                File.WriteAllText(Path.Combine(downloaded, "broken.mp4"), "");
                var frames = populator.PopulateDeviceFrames();
                Assert.Equal(new[] { "DEU:phone", "DEU:tablet" }, frames.Select(f => f.Name));
                Assert.Equal(new[] { Path.Combine(gate.GetDeviceFrameFolder(), "phone.mp4"), Path.Combine(downloaded, "tablet.mp4") }, frames.Select(f => f.Source));
                // Only the frame from the built-in folder counts as a default frame.
                Assert.Equal(new[] { true, false }, frames.Select(f => f.IsDefaultDeviceFrame));
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = culture;
                // Removes the root and everything imported under it, even when an assertion
                // failed.
                Directory.Delete(gate.Root, true);
            }
        }

        private static QuickPropertiesVisualProperty Visual(string label, string file)
        {
            // Online is set so the property counts as available media.
            var property = new QuickPropertiesVisualProperty { Label = label, Filepath = file, Online = true };
            // Size is WPF's (WindowsBase), which the tests do not reference; 1920x1080 media.
            var dimensions = typeof(QuickPropertiesVisualProperty).GetProperty("Dimensions");
            // Dimensions is set by reflection with its own type's two-double constructor, giving
            // width 1920 and height 1080.
            dimensions.SetValue(property, Activator.CreateInstance(dimensions.PropertyType, 1920.0, 1080.0));
            return property;
        }

        /// <summary>
        /// Every audio property points at the same file, so only its label tells them apart.
        /// </summary>
        private static QuickPropertiesAudioProperty Audio(string label) => new QuickPropertiesAudioProperty { Label = label, Filepath = "/media/music.mp3", Online = true };

        /// <summary>
        /// The optional delegate answers queries by method name and arguments; without it a fake
        /// answers with null or defaults.
        /// </summary>
        private static T Fake<T>(Func<string, object[], object> answer = null) => PanelDouble.Fake<T>(answer);



        /// <summary>
        /// Counts NewPreset calls, so the test can check one preset per command execution.
        /// </summary>
        private class Analytics : IProjectAnalyticsEventTracker
        {
            public int Presets;

            public void NewPreset() => Presets++;
        }
    }
}
