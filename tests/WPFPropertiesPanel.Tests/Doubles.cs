/*
 * Hand-written doubles for the editor-side interfaces that the panel's view models take in. Each
 * one either answers with fixed values and settable state, or writes each call as a short string
 * into a list that a test compares afterwards. EditorServices can be given another double's list,
 * so freezer calls land in the same sequence as the panel calls they enclose. ProgramInfoGate puts
 * every folder under one root that the test creates and deletes. DownloadMediator turns a Download
 * call straight into its event.
 */
namespace WPFPropertiesPanel.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Windows.Input;
    using Downloads;
    using InteropDependencies.Analytics;
    using InteropDependencies.Effects;
    using SharedManagedTypes.IOHelpers;
    using SharedManagedTypes.Logging;
    using Theming.Colors;
    using WPFCommonFiles;
    using WPFCommonFiles.AttachedProperties;
    using WPFCommonFiles.DownloadAssets;
    using WPFCommonFiles.EditAllAnimations;
    using WPFCommonFiles.Interfaces;
    using WPFCommonFiles.PlaceholderMedia;
    using WPFCommonFiles.ProjectEditRate;
    using WPFCommonFiles.Transitions.Data;
    using WPFCommonFiles.ViewModel;
    using WPFPropertiesPanel.Presets;
    using WPFPropertiesPanel.ViewModel;

    // Test doubles of the interfaces that the editor hands in; each records the calls it gets.
    // (IPropertiesPanel's double is PanelDouble.)
    public class ProgramInfoGate : IProgramInfoGate
    {
        /// <summary>
        /// Base folder for every path below; it must be set before any folder getter is called, as
        /// Path.Combine throws on a null part.
        /// </summary>
        public string Root;

        /// <summary>
        /// The identity cache path is always null here.
        /// </summary>
        public string GetIdentityCachePath() => null;

        public string GetDeviceFrameFolder() => System.IO.Path.Combine(Root, "builtin");

        public string GetDownloadedDeviceFrameFolder() => System.IO.Path.Combine(Root, "downloaded");

        public string GetProductLocalAppDataPath() => Root;

        public string GetMediaFolderForSoundFX() => System.IO.Path.Combine(Root, "sounds");
    }

    // The small services the editor hands the effect view models: the history freezer (writing
    // into the given call list, to show what an edit encloses), the project's edit rate, the
    // edit-all-animations switch, and services that the tested paths do not use.
    public class EditorServices : IHistoryFreezer, IProjectEditRateProvider, IEditAllAnimationsViewModel, IPresetableEffectViewModel,
        IThemeColorPaletteFactory, IColorPickerStateViewModel, IAnalyticsGate, ITimelineLengthViewModel
    {
        /// <summary>
        /// Shared with the caller when one is given, so StartControlEdit and EndControlEdit appear
        /// between the panel calls they wrap.
        /// </summary>
        private readonly List<string> _calls;

        /// <summary>
        /// A null list gives the double a private list, whose calls no test can read.
        /// </summary>
        public EditorServices(List<string> calls = null) => _calls = calls ?? new List<string>();

        /// <summary>
        /// Defaults to 30 frames per second; a hotspot test sets 29.97 to check how the frame part
        /// is bounded.
        /// </summary>
        public double EditRate { get; set; } = 30;

        public bool EditAllAnimations { get; set; }

        public ICommand MakeEffectPresetCommand => null;

        public bool IsColorPickerOpen { get; set; }

        public long TimelineLength { get; set; }

        public int TimelineLengthMinutes => 0;

        /// <summary>
        /// Recorded as for example "StartControlEdit X", with the freeze type's ToString.
        /// </summary>
        public void StartControlEdit(FreezeType freezeType) => _calls.Add($"StartControlEdit {freezeType}");

        /// <summary>
        /// The cancel flag is recorded as True or False after the freeze type.
        /// </summary>
        public void EndControlEdit(FreezeType freezeType, bool cancel = false) => _calls.Add($"EndControlEdit {freezeType} {cancel}");

        public void UpdateEditAllAnimations(EditAllAnimationsArgs args) { }

        public void GiveFocusBackIfInEditingMode() { }
    }

    public class DownloadMediator : IAssetStoreDownloadMediator
    {
        public List<string> Calls = new List<string>();

        public event EventHandler<AssetStoreDownloadBaseEventArgs> DeviceFrameDownloaded;

        /// <summary>
        /// Raises DeviceFrameDownloaded at once and on the caller's thread, as if the download had
        /// just finished, with the same guid and file.
        /// </summary>
        public void Download(Guid guid, string file) => DeviceFrameDownloaded?.Invoke(this, new AssetStoreDownloadBaseEventArgs(guid, file));

        /// <summary>
        /// Records "guid status fileName" so a test can check what import result was reported back.
        /// </summary>
        public void ImportFinished(Guid guid, DownloadStatus status, string fileName) => Calls.Add($"{guid} {status} {fileName}");
    }

    public class Recorder : IHardLink, IErrorLogger, IPlaceholderMedia
    {
        public List<string> Calls = new List<string>();

        /// <summary>
        /// When set, CreateHardLink throws UnauthorizedAccessException before anything is recorded,
        /// so a failed link leaves no "link" entry.
        /// </summary>
        public bool Fail;

        public void CreateHardLink(string newFileName, string existingFileName)
        {
            if (Fail)
            {
                throw new UnauthorizedAccessException();
            }

            Calls.Add($"link {newFileName} -> {existingFileName}");
        }

        public void LogError(string message) => Calls.Add("error " + message);

        /// <summary>
        /// Only the exception's type name is kept, for example "exception
        /// UnauthorizedAccessException", not its message.
        /// </summary>
        public void LogException(Exception exception) => Calls.Add("exception " + exception.GetType().Name);

        public void ChangeSelectedPlaceholderName(string name) => Calls.Add("name " + name);

        public void ChangeSelectedPlaceholderNote(string note) => Calls.Add("note " + note);
    }

    public class SelectionState : ITimelineSelectionState
    {
        public bool AnnotationSelected { get; set; }

        public bool AudioMediaSelected { get; set; }

        public bool VisualMediaSelected { get; set; }

        public bool UnsupportedMediaSelected { get; set; }

        public bool PlaceholderMediaSelected { get; set; }

        public bool MediaWithQuickPropertiesSelected { get; set; }

        public bool Multiselect { get; set; }

        public bool TextOnlyCalloutSelected { get; set; }

        public bool ShowAllEffectsOnMedia { get; set; }

        /// <summary>
        /// The effect count dictionaries start empty and are never filled by this double.
        /// </summary>
        public Dictionary<EffectType, int> EffectsSelected { get; } = new Dictionary<EffectType, int>();

        public Dictionary<EffectType, int> EffectsSelectedTotal { get; } = new Dictionary<EffectType, int>();

        public Dictionary<EffectType, int> BehaviorsSelectedTotal { get; } = new Dictionary<EffectType, int>();

        public string TransitionName { get; set; }

        public Transition Transition { get; set; }

        public bool TransitionSelected { get; set; }

        public bool MarkerSelected { get; set; }

        /// <summary>
        /// Always null; code that enumerates the selected markers through this double gets no
        /// collection.
        /// </summary>
        public ObservableCollection<PropertiesPanelMarkerViewModel> SelectedMarkers { get; } = null;

        public void UpdateEffectSelectionProperties(EffectSelectionArgs args) { }

        public void UpdateBehaviorSelectionProperties(EffectSelectionArgs args) { }

        public void UpdateQuizSelectionProperties(QuizSelectionArgs args) { }
    }
}
