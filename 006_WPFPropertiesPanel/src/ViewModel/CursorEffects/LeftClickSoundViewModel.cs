/*
 * Exposes the left click sound effect's file name and volume for binding, sends changes to the
 * properties panel under the LeftClickSound category, and offers a preview of the chosen sound. A
 * file name change is wrapped in a HistoryFreezer control edit. Volume is held in percent and
 * scaled to a fraction both when sent and when previewed. Preview joins the file name to the media
 * folder reported by IProgramInfoGate and passes the path to the panel. The revert commands work
 * alongside UpdateRevertableProperties, which refreshes the Is*Revertable flags from a
 * caller-supplied list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Input;
using WPFCommonFiles;
using WPFCommonFiles.AttachedProperties;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.ViewModel;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFPropertiesPanel.Effects;
using WPFPropertiesPanel.Presets;

namespace WPFPropertiesPanel.ViewModel.CursorEffects
{
    /// <summary>
    /// The view model for the Left Click Sound effect in the properties panel.
    /// </summary>
    public class LeftClickSoundViewModel : ViewModelBase, ILeftClickSoundViewModel
    {
        /// <summary>
        /// Receives value changes, reverts and preview requests; also given to the bypass view
        /// model.
        /// </summary>
        private readonly WPFCommonFiles.Interfaces.IPropertiesPanel _propertiesPanel;
        private readonly IGetPropertySetterProvider _getPropertySetterProvider;
        /// <summary>
        /// Used only by Preview, to obtain the folder that FileName is combined with.
        /// </summary>
        private readonly IProgramInfoGate _programInfoGate;

        /// <summary>
        /// Stored as set; Preview treats it as a path relative to the media folder.
        /// </summary>
        private string _fileName;
        private bool _isFileNameRevertable;
        /// <summary>
        /// Held in percent, scaled by 100 both in the setter and in Preview.
        /// </summary>
        private double _volume;
        private bool _isVolumeRevertable;

        private ICommand _revertAllCommand;
        private ICommand _revertFileNameCommand;
        private ICommand _revertVolumeCommand;
        private ICommand _previewCommand;

        public IEffectModifier EffectModifier { get; }

        public ITimelineSelectionState TimelineSelectionState { get; }

        public Theming.Colors.IThemeColorPaletteFactory ThemeColorPaletteFactory { get; }

        public IColorPickerStateViewModel ColorPickerStateViewModel { get; }

        public IHistoryFreezer HistoryFreezer { get; }

        public IBypassableEffectViewModel BypassableEffectViewModel { get; }

        public IPropertiesExpander PropertiesExpander { get; }

        public IPresetableEffectViewModel PresetableEffectViewModel { get; }

        /// <summary>
        /// Constructs a new instance of LeftClickSoundViewModel.
        /// </summary>
        public LeftClickSoundViewModel(
                WPFCommonFiles.Interfaces.IPropertiesPanel propertiesPanel,
                IGetPropertySetterProvider getPropertySetterProvider,
                IProgramInfoGate programInfoGate,
                IEffectModifier effectModifier,
                ITimelineSelectionState timelineSelectionState,
                Theming.Colors.IThemeColorPaletteFactory themeColorPaletteFactory,
                IColorPickerStateViewModel colorPickerStateViewModel,
                IHistoryFreezer historyFreezer,
                IPresetableEffectViewModel presetableEffectViewModel)
        {
            // Null-checks run in parameter order, and the first null dependency stops
            // construction.
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _getPropertySetterProvider = getPropertySetterProvider ?? throw new ArgumentNullException(nameof(getPropertySetterProvider));
            _programInfoGate = programInfoGate ?? throw new ArgumentNullException(nameof(programInfoGate));
            EffectModifier = effectModifier ?? throw new ArgumentNullException(nameof(effectModifier));
            TimelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
            ThemeColorPaletteFactory = themeColorPaletteFactory ?? throw new ArgumentNullException(nameof(themeColorPaletteFactory));
            ColorPickerStateViewModel = colorPickerStateViewModel ?? throw new ArgumentNullException(nameof(colorPickerStateViewModel));
            HistoryFreezer = historyFreezer ?? throw new ArgumentNullException(nameof(historyFreezer));
            PresetableEffectViewModel = presetableEffectViewModel ?? throw new ArgumentNullException(nameof(presetableEffectViewModel));

            // Uses the panel assigned above, so it must stay after that assignment.
            BypassableEffectViewModel = new BypassableEffectViewModel(_propertiesPanel, InteropDependencies.Effects.EffectType.LeftClickSound);
            PropertiesExpander = new PropertiesExpander();

            // Fixed list of two sounds, MouseClick then LaptopClick, built once. ClickSounds has
            // no setter, so this order is what bindings see.
            ClickSounds = new List<ClickSound>()
            {
                new ClickSound(ClickSoundType.MouseClick),
                new ClickSound(ClickSoundType.LaptopClick),
            };
        }

        public IEnumerable<ClickSound> ClickSounds { get; }

        #region Properties

        public string FileName
        {
            get => _fileName;
            set
            {
                // Only a changed name is forwarded, and null passes this check too, so a null name
                // reaches ChangeEffectStringPropertyValue; only Preview skips null.
                if (SetProperty(ref _fileName, value))
                {
                    // StartControlEdit and EndControlEdit use the same FreezeType and bracket the
                    // string change. They must stay paired, and EndControlEdit is reached only if
                    // the panel call returns normally.
                    HistoryFreezer.StartControlEdit(FreezeType.LeftClickSoundFileName);
                    _propertiesPanel.ChangeEffectStringPropertyValue(
                            InteropDependencies.PropertiesPanel.PropertyType.LeftClickSoundFileName,
                            _fileName,
                            _getPropertySetterProvider.GetPropertySetter(PropertyCategory.LeftClickSound));
                    HistoryFreezer.EndControlEdit(FreezeType.LeftClickSoundFileName, false);
                }
            }
        }

        public bool IsFileNameRevertable
        {
            get => _isFileNameRevertable;
            set => SetProperty(ref _isFileNameRevertable, value);
        }

        public double Volume
        {
            get => _volume;
            set
            {
                if (SetProperty(ref _volume, value))
                {
                    // Percent to fraction: a Volume of 80 is sent as 0.8, the same value Preview
                    // computes with / 100.0.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(
                            InteropDependencies.PropertiesPanel.PropertyType.LeftClickSoundVolume,
                            _volume / 100,
                            _getPropertySetterProvider.GetPropertySetter(PropertyCategory.LeftClickSound));
                }
            }
        }

        public bool IsVolumeRevertable
        {
            get => _isVolumeRevertable;
            set => SetProperty(ref _isVolumeRevertable, value);
        }

        #endregion

        #region Commands

        /// <summary>
        /// Reverts both sound properties in one RevertEffect call, listing volume before the file
        /// name.
        /// </summary>
        private void RevertAll()
        {
            List<InteropDependencies.PropertiesPanel.PropertyType> groupTypes =
                new List<InteropDependencies.PropertiesPanel.PropertyType>
                {
                    InteropDependencies.PropertiesPanel.PropertyType.LeftClickSoundVolume,
                    InteropDependencies.PropertiesPanel.PropertyType.LeftClickSoundFileName,
                };
            _propertiesPanel.RevertEffect(
                    InteropDependencies.Effects.EffectType.LeftClickSound,
                    groupTypes,
                    _getPropertySetterProvider.GetRevertPropertySetter());
        }

        /// <summary>
        /// Always executable, whatever the Is*Revertable flags hold.
        /// </summary>
        public ICommand RevertAllCommand =>
            _revertAllCommand ?? (_revertAllCommand = new RelayCommand(
                () => RevertAll(),
                () => true));
        /// <summary>
        /// Restores the file name directly through the panel; this path does not go through the
        /// FileName setter or its HistoryFreezer calls.
        /// </summary>
        public ICommand RevertFileNameCommand =>
            _revertFileNameCommand ?? (_revertFileNameCommand = new RelayCommand(
                () => _propertiesPanel.RevertPropertyValue(
                    InteropDependencies.PropertiesPanel.PropertyType.LeftClickSoundFileName,
                    _getPropertySetterProvider.GetRevertPropertySetter()),
                () => true));
        public ICommand RevertVolumeCommand =>
            _revertVolumeCommand ?? (_revertVolumeCommand = new RelayCommand(
                () => _propertiesPanel.RevertPropertyValue(
                    InteropDependencies.PropertiesPanel.PropertyType.LeftClickSoundVolume,
                    _getPropertySetterProvider.GetRevertPropertySetter()),
                () => true));

        /// <summary>
        /// FileName is joined to the sound-effects media folder, so it is treated as relative to
        /// that folder. While FileName is null there is nothing to preview, and if FileName is
        /// rooted Path.Combine returns FileName alone. The volume is converted from percent, just
        /// as the Volume setter does.
        /// </summary>
        private void Preview()
        {
            if (FileName == null)
            {
                return;
            }

            string path = Path.Combine(_programInfoGate.GetMediaFolderForSoundFX(), FileName);
            _propertiesPanel.PreviewClickSound(path, Volume / 100.0);
        }

        /// <summary>
        /// CanExecute is always true, so the command stays enabled with no file chosen and the null
        /// check inside Preview handles that case.
        /// </summary>
        public ICommand PreviewCommand =>
            _previewCommand ?? (_previewCommand = new RelayCommand(
                () => Preview(),
                () => true));

        #endregion

        /// <summary>
        /// Each flag is true only if its PropertyType appears in the sequence. For example, a list
        /// holding only LeftClickSoundVolume sets IsVolumeRevertable true and IsFileNameRevertable
        /// false. The sequence is read once per Contains call and must not be null.
        /// </summary>
        public void UpdateRevertableProperties(IEnumerable<InteropDependencies.PropertiesPanel.PropertyType> revertableProperties)
        {
            IsFileNameRevertable = revertableProperties.Contains(InteropDependencies.PropertiesPanel.PropertyType.LeftClickSoundFileName);
            IsVolumeRevertable = revertableProperties.Contains(InteropDependencies.PropertiesPanel.PropertyType.LeftClickSoundVolume);
        }
    }
}
