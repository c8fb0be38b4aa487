/*
 * Tests smaller panel rules: the setter chosen in edit-all-animations mode, placeholder name and
 * note changes, snapping shadow angles to directions, the remix styles shared by a selection,
 * linking quick properties, and replacing a template's audio. The rules are driven through local
 * doubles: a gate that records media changes and also builds editor items, and a file dialog whose
 * outcome the test sets.
 */
namespace WPFPropertiesPanel.Tests
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using InteropDependencies;
    using InteropDependencies.PropertiesPanel;
    using InteropDependencies.QuickProperties;
    using WPFCommonControls;
    using WPFCommonFiles.DataTypes;
    using WPFCommonFiles.Wrappers;
    using WPFPropertiesPanel.Helpers;
    using WPFPropertiesPanel.PlaceholderMedia;
    using WPFPropertiesPanel.QuickProperties;
    using WPFPropertiesPanel.ViewModel.Annotations;
    using Xunit;

    public class PanelRulesTests
    {
        [Fact]
        public void EditsUseTheSetterOfTheEditAllAnimationsMode()
        {
            var editAll = new EditorServices();
            var provider = new GetPropertySetterProvider(editAll);
            // Outside edit-all-animations mode a unit property uses the Full setter.
            Assert.Equal(PropertySetter.Full, provider.GetPropertySetter(PropertyCategory.UnitProperty));

            editAll.EditAllAnimations = true;
            // In that mode the category decides: a unit property gets Unit, while visual effects
            // get Settings.
            Assert.Equal(PropertySetter.Unit, provider.GetPropertySetter(PropertyCategory.UnitProperty));
            Assert.Equal(PropertySetter.Settings, provider.GetPropertySetter(PropertyCategory.VisualEffects));
        }

        [Fact]
        public void PlaceholderNameAndNoteReachTheEditorOncePerChange()
        {
            var gate = new Recorder();
            var placeholder = new PlaceholderMediaPropertiesViewModel(gate);
            placeholder.Name = "Intro";
            // Setting the same value again is not passed on, so only three of the five assignments
            // reach the editor.
            placeholder.Name = "Intro";
            placeholder.Note = "Record later";
            placeholder.Note = "Record later";
            placeholder.Name = "Outro";
            Assert.Equal(new[] { "name Intro", "note Record later", "name Outro" }, gate.Calls);
        }

        [Fact]
        public void ShadowAnglesSnapToTheNearestOfEightDirections()
        {
            var converter = new DropShadowAngleToDirectionConverter();
            // Directions are 45 degrees apart, so 22.5 is the boundary between Right and
            // DownRight, and it goes to DownRight.
            Assert.Equal(Direction.Right, converter.GetClosestDirectionToAngle(22.4));
            Assert.Equal(Direction.DownRight, converter.GetClosestDirectionToAngle(22.5));
            // -90 maps to Up and DownLeft is 135, so angles run clockwise from Right with Down at
            // 90.
            Assert.Equal(Direction.Up, converter.GetClosestDirectionToAngle(-90));
            Assert.Equal(Direction.Right, converter.GetClosestDirectionToAngle(350));
            // Angles outside one turn wrap around: 585 - 360 = 225, which is UpLeft, and 350 is
            // closest to 0, which is Right.
            Assert.Equal(Direction.UpLeft, converter.GetClosestDirectionToAngle(585));
            Assert.Equal(135, converter.GetAngleFromDirection(Direction.DownLeft));
        }

        [Fact]
        public void SelectedRemixLinesOfferOnlyTheStylesAndEndsTheyAllHave()
        {
            // Only the stroke styles offered by both Bold and Abstract are kept, in the order
            // shown.
            Assert.Equal("SolidStroke DashedStroke", string.Join(" ",
                RemixLineDataIntersectionResolver.GetAvailableRemixStrokeStyles(new List<CalloutStyle> { CalloutStyle.Bold, CalloutStyle.Abstract })));
            Assert.Equal("BothEndsArrows ArrowAndFlat FlatAndFlat ArrowAndCircle", string.Join(" ",
                RemixLineDataIntersectionResolver.GetAvailableRemixLineEnds(new List<CalloutStyle> { CalloutStyle.Urban, CalloutStyle.Basic })));
            // An empty selection offers no line ends.
            Assert.Empty(RemixLineDataIntersectionResolver.GetAvailableRemixLineEnds(new List<CalloutStyle>()));
        }

        [Fact]
        public void LinkingMergesAnItemWithTheOneAboveAndUnlinkingSplitsItInPlace()
        {
            var gate = new QuickPropertiesGate();
            // The gate fills both roles: quick-property gate and view-model creator.
            var service = new QuickPropertyLinkingService(gate, gate);
            var items = new ObservableCollection<IQuickPropertyEditorQuickProperty> { Item(1), Item(2), Item(3), Item(4) };

            service.EvaluateLinkability(items);
            // The first item has nothing above it and cannot be linked.
            Assert.Equal(new[] { false, true, true, true }, items.Select(i => i.CanBeLinkedToQuickPropertyAbove));

            // Linking the third item (id 3) folds it into the one above (id 2), leaving three
            // items.
            service.LinkObjects(items, items[2]);
            Assert.Equal(new[] { "1", "2,3", "4" }, Ids(items));

            // Unlinking an item with a single id changes nothing.
            service.UnlinkObjects(items, items[0]);
            Assert.Equal(new[] { "1", "2,3", "4" }, Ids(items));
            // Splitting "2,3" puts one item per id back at that position, before item 4.
            service.UnlinkObjects(items, items[1]);
            Assert.Equal(new[] { "1", "2", "3", "4" }, Ids(items));
        }

        [Fact]
        public void ATemplatesAudioIsReplacedWithTheChosenFileOrRemoved()
        {
            var gate = new QuickPropertiesGate();
            var dialog = new FileDialog();
            // The audio sits at quick-property index 2, which is the index the gate records.
            var audio = new QuickPropertiesAudioViewModel(dialog, gate, 2, "Music", "", false, null);
            // The dialog is cancelled the first time, so no replace call is sent.
            audio.ReplaceAudioCommand.Execute(null);
            dialog.Chosen = true;
            audio.ReplaceAudioCommand.Execute(null);
            audio.RemoveAudioCommand.Execute(null);
            Assert.Equal(new[] { "replace 2 /music/new.mp3", "remove 2" }, gate.Calls);
            Assert.Contains("*.mp3", dialog.Filter);
            // The dialog is created and reset once for each replace attempt, whether it is
            // cancelled or not.
            Assert.Equal("create reset create reset ", dialog.Log);
        }

        /// <summary>
        /// An audio editor item that carries the given ids as its linked objects.
        /// </summary>
        private static IQuickPropertyEditorQuickProperty Item(params long[] ids) =>
            new QuickPropertyEditorAudioMediaViewModel("Audio", new ObservableCollection<ObjectId>(ids.Select(i => new ObjectId(i))), QuickPropertyType.Audio, "a.wav");

        /// <summary>
        /// Each item is written as its linked ids joined by commas, for example "2,3".
        /// </summary>
        private static IEnumerable<string> Ids(IEnumerable<IQuickPropertyEditorQuickProperty> items) => items.Select(i => string.Join(",", i.LinkedObjectIds));


        // The editor's quick-property gate and the view-model creator, as doubles: the real
        // creator needs the IPropertiesPanel, which cannot be implemented without WPF.
        private class QuickPropertiesGate : IQuickProperties, IQuickPropertyViewModelCreator
        {
            public void ChangeQuickPropertiesShape(int index, string shapeFileName) { }

            public void ChangeQuickPropertiesStrokeStyle(int index, string strokeStyle) { }

            public void ChangeQuickPropertiesStrokeWidth(int index, double strokeWidth) { }

            public List<string> Calls = new List<string>();

            public void RemoveQuickPropertiesMedia(int index) => Calls.Add("remove " + index);

            public void ReplaceQuickPropertiesMedia(int index, string filePath) => Calls.Add($"replace {index} {filePath}");

            /// <summary>
            /// A property that only carries the ids of the merged item.
            /// </summary>
            public BaseQuickProperty CreateQuickPropertyBasedOnExistingQuickProperty(IQuickPropertyEditorQuickProperty quickProperty, List<ObjectId> linkedObjectIds) =>
                new QuickPropertiesAudioProperty { LinkedObjectIds = linkedObjectIds };

            /// <summary>
            /// One property per linked id, which is how unlinking yields one item per id.
            /// </summary>
            public IEnumerable<BaseQuickProperty> GetUnlinkedQuickPropertyObjects(IQuickPropertyEditorQuickProperty quickProperty) =>
                quickProperty.LinkedObjectIds.Select(id => new QuickPropertiesAudioProperty { LinkedObjectIds = new List<ObjectId> { id } }).ToList();

            public IList<BaseQuickProperty> GetQuickProperties() => null;

            public void ApplyQuickPropertyEditorChanges(IEnumerable<IQuickPropertyEditorQuickProperty> quickProperties) { }

            public IEnumerable<BaseQuickPropertyViewModel> CreatePropertiesPanelViewModels(IEnumerable<BaseQuickProperty> quickProperties) => null;

            public IEnumerable<IQuickPropertyEditorQuickProperty> CreateEditorViewModels(IList<BaseQuickProperty> quickProperties) => null;

            /// <summary>
            /// Builds the editor item from the given ids, so a merged property becomes an item
            /// carrying all of them.
            /// </summary>
            public IQuickPropertyEditorQuickProperty CreateEditorViewModel(BaseQuickProperty quickProperty, IEnumerable<ObjectId> linkedObjectIds) =>
                Item(linkedObjectIds.Select(i => i.Value).ToArray());
        }

        private class FileDialog : IOpenFileDialogWrapper
        {
            /// <summary>
            /// What ShowDialog reports; false means the user cancelled.
            /// </summary>
            public bool Chosen;
            public string Log = "";

            public bool Multiselect { get; set; }

            public string Filter { get; set; }

            public int FilterIndex { get; set; }

            /// <summary>
            /// Always the same file, so the replace call's path is known to the test.
            /// </summary>
            public string FileName => "/music/new.mp3";

            public void CreateFileDialog() => Log += "create ";

            public bool ShowDialog() => Chosen;

            public void ResetFileDialog() => Log += "reset ";
        }
    }
}
