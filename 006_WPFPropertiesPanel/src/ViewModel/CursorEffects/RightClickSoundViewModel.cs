/*
 * Holds the editable settings of the right-click sound effect, namely which click sound file is
 * used and at what volume, and lets the user preview it. Setters forward changes to the properties
 * panel through the cursor-effect-sound property setter, but only when SetProperty reports a
 * change. The file-name change is wrapped in a HistoryFreezer control edit. Revert commands use
 * the revert setter, per property or for the whole effect. UpdateRevertableProperties refreshes
 * the local revertable flags from a list supplied by the caller.
 */
using InteropDependencies.PropertiesPanel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Input;
using Theming.Colors;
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
    /// All constructor arguments are required and checked for null. The program-info gate is used
    /// only by Preview, to find the sound folder.
    /// </summary>
    public class RightClickSoundViewModel : ViewModelBase, IRightClickSoundViewModel
    {
        private readonly IPropertiesPanel _propertiesPanel;
        private readonly IGetPropertySetterProvider _getPropertySetterProvider;
        private readonly IProgramInfoGate _programInfoGate;

        public IEffectModifier EffectModifier { get; }
        public ITimelineSelectionState TimelineSelectionState { get; }
        public IThemeColorPaletteFactory ThemeColorPaletteFactory { get; }
        public IColorPickerStateViewModel ColorPickerStateViewModel { get; }
        public IHistoryFreezer HistoryFreezer { get; }
        public IBypassableEffectViewModel BypassableEffectViewModel { get; }
        public IPropertiesExpander PropertiesExpander { get; }
        public IPresetableEffectViewModel PresetableEffectViewModel { get; }

        public RightClickSoundViewModel(
            IPropertiesPanel propertiesPanel,
            IGetPropertySetterProvider getPropertySetterProvider,
            IProgramInfoGate programInfoGate,
            IEffectModifier effectModifier,
            ITimelineSelectionState timelineSelectionState,
            IThemeColorPaletteFactory themeColorPaletteFactory,
            IColorPickerStateViewModel colorPickerStateViewModel,
            IHistoryFreezer historyFreezer,
            IPresetableEffectViewModel presetableEffectViewModel
        )
        {
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _getPropertySetterProvider = getPropertySetterProvider ?? throw new ArgumentNullException(nameof(getPropertySetterProvider));
            _programInfoGate = programInfoGate ?? throw new ArgumentNullException(nameof(programInfoGate));
            EffectModifier = effectModifier ?? throw new ArgumentNullException(nameof(effectModifier));
            TimelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
            ThemeColorPaletteFactory = themeColorPaletteFactory ?? throw new ArgumentNullException(nameof(themeColorPaletteFactory));
            ColorPickerStateViewModel = colorPickerStateViewModel ?? throw new ArgumentNullException(nameof(colorPickerStateViewModel));
            HistoryFreezer = historyFreezer ?? throw new ArgumentNullException(nameof(historyFreezer));
            PresetableEffectViewModel = presetableEffectViewModel ?? throw new ArgumentNullException(nameof(presetableEffectViewModel));

            BypassableEffectViewModel = new BypassableEffectViewModel(_propertiesPanel, InteropDependencies.Effects.EffectType.eEffectType_RightClickSound);
            PropertiesExpander = new PropertiesExpander();

            // The choice list is filled at construction with two entries, mouse click and laptop
            // click, and the property is never reassigned.
            ClickSounds = new List<ClickSound> { new ClickSound(ClickSoundType.MouseClick), new ClickSound(ClickSoundType.LaptopClick) };
        }

        public IEnumerable<ClickSound> ClickSounds { get; }

        /// <summary>
        /// Starts null, which Preview treats as nothing to play.
        /// </summary>
        private string _fileName = null;
        public string FileName
        {
            get { return _fileName; }
            set
            {
                if (SetProperty(ref _fileName, value))
                {
                    // StartControlEdit comes before the panel write and EndControlEdit after it,
                    // so the string change sits inside one control edit; keep the pair balanced if
                    // more steps are added here. Setting the name back to null still counts as a
                    // change and passes null to the panel.
                    HistoryFreezer.StartControlEdit(FreezeType.Control);
                    _propertiesPanel.ChangeEffectStringPropertyValue(PropertyType.ClickSoundName, _fileName, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.CursorEffectSound));
                    HistoryFreezer.EndControlEdit(FreezeType.Control, false);
                }
            }
        }

        private bool _isFileNameRevertable;
        public bool IsFileNameRevertable
        {
            get { return _isFileNameRevertable; }
            set { SetProperty(ref _isFileNameRevertable, value); }
        }

        private double _volume;
        public double Volume
        {
            get { return _volume; }
            set
            {
                if (SetProperty(ref _volume, value))
                {
                    // Volume is held as a percentage and sent divided by 100, so 75 becomes 0.75;
                    // Preview applies the same scaling.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.ClickSoundVolume, _volume / 100.0, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.CursorEffectSound));
                }
            }
        }

        private bool _isVolumeRevertable;
        public bool IsVolumeRevertable
        {
            get { return _isVolumeRevertable; }
            set { SetProperty(ref _isVolumeRevertable, value); }
        }

        private void RevertAll()
        {
            // This effect has only two properties, and RevertEffect reverts both under the
            // right-click sound effect type.
            var properties = new List<PropertyType> { PropertyType.ClickSoundVolume, PropertyType.ClickSoundName };
            _propertiesPanel.RevertEffect(InteropDependencies.Effects.EffectType.eEffectType_RightClickSound, properties, _getPropertySetterProvider.GetRevertPropertySetter());
        }

        private ICommand _revertAllCommand;
        /// <summary>
        /// Commands are built on first access and cached, and each one can always execute.
        /// </summary>
        public ICommand RevertAllCommand => _revertAllCommand ?? (_revertAllCommand = new RelayCommand(
            () => RevertAll(),
            () => true));

        private ICommand _revertFileNameCommand;
        public ICommand RevertFileNameCommand => _revertFileNameCommand ?? (_revertFileNameCommand = new RelayCommand(
            () => _propertiesPanel.RevertPropertyValue(PropertyType.ClickSoundName, _getPropertySetterProvider.GetRevertPropertySetter()),
            () => true));
        
        private ICommand _revertVolumeCommand;
        public ICommand RevertVolumeCommand => _revertVolumeCommand ?? (_revertVolumeCommand = new RelayCommand(
            () => _propertiesPanel.RevertPropertyValue(PropertyType.ClickSoundVolume, _getPropertySetterProvider.GetRevertPropertySetter()),
            () => true));

        private void Preview()
        {
            // The stored FileName is combined with the sound-effects media folder. While FileName
            // is still null, there is nothing to preview.
            if (FileName == null)
            {
                return;
            }

            // Path.Combine returns FileName alone if it is already a rooted path, so an absolute
            // name bypasses the media folder.
            var filePath = Path.Combine(_programInfoGate.GetMediaFolderForSoundFX(), FileName);
            // Uses the same 0–1 scale as the Volume setter, so a stored 50 plays at 0.5.
            _propertiesPanel.PreviewClickSound(filePath, Volume / 100.0);
        }

        private ICommand _previewCommand;
        public ICommand PreviewCommand => _previewCommand ?? (_previewCommand = new RelayCommand(
            () => Preview(),
            () => true));

        /// <summary>
        /// Each flag is true only when its property appears in the list; any other property types
        /// in the list are ignored.
        /// </summary>
        public void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties)
        {
            IsFileNameRevertable = revertableProperties.Contains(PropertyType.ClickSoundName);
            IsVolumeRevertable = revertableProperties.Contains(PropertyType.ClickSoundVolume);
        }
    }
}
