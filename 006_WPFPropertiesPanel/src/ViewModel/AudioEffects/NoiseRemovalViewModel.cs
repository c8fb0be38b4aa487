/*
 * Backs the noise removal effect's controls. Sensitivity and Amount forward changed values to the
 * properties panel as the threshold and amount properties, and separate commands revert either one
 * or both. The noise training type is stored locally, and UpdateNoiseTrainingType sets it from a
 * name string. The two training commands regenerate the noise profile inside a history freeze, one
 * as analyzed and one as automatic, and are enabled only while the panel reports that generation
 * is possible.
 */
using InteropDependencies.Effects;
using InteropDependencies.PropertiesPanel;
using System;
using System.Collections.Generic;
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

namespace WPFPropertiesPanel.ViewModel.AudioEffects
{
    public class NoiseRemovalViewModel : ViewModelBase, INoiseRemovalViewModel
    {
        private readonly WPFCommonFiles.Interfaces.IPropertiesPanel _propertiesPanel;
        private readonly IGetPropertySetterProvider _getPropertySetterProvider;

        /// <summary>
        /// Compared with an exact, case-sensitive match in UpdateNoiseTrainingType.
        /// </summary>
        private const string AnalyzedTraining = "analyzed";

        private double _sensitivity;
        private bool _isSensitivityRevertable;

        private double _amount;
        private bool _isAmountRevertable;

        /// <summary>
        /// Only the kAnalyzed and kAutomatic values are assigned by code in this class.
        /// </summary>
        private NoiseTrainingType _noiseTrainingType;

        private ICommand _revertAllCommand;
        private ICommand _revertSensitivityCommand;
        private ICommand _revertAmountCommand;

        /// <summary>
        /// Both training commands call GenerateProfile and differ only in the training type they
        /// pass.
        /// </summary>
        private ICommand _analyzedTrainingCommand;
        private ICommand _revertAnalyzedTrainingCommand;

        public IEffectModifier EffectModifier { get; }
        public ITimelineSelectionState TimelineSelectionState { get; }
        public IThemeColorPaletteFactory ThemeColorPaletteFactory { get; }
        public IColorPickerStateViewModel ColorPickerStateViewModel { get; }
        public IHistoryFreezer HistoryFreezer { get; }

        public IBypassableEffectViewModel BypassableEffectViewModel { get; }
        public IPropertiesExpander PropertiesExpander { get; }
        public IPresetableEffectViewModel PresetableEffectViewModel { get; }

        public NoiseRemovalViewModel(WPFCommonFiles.Interfaces.IPropertiesPanel propertiesPanel,
                                     IGetPropertySetterProvider getPropertySetterProvider,
                                     IEffectModifier effectModifier,
                                     ITimelineSelectionState timelineSelectionState,
                                     IThemeColorPaletteFactory themeColorPaletteFactory,
                                     IColorPickerStateViewModel colorPickerStateViewModel,
                                     IHistoryFreezer historyFreezer,
                                     IPresetableEffectViewModel presetableEffectViewModel)
        {
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _getPropertySetterProvider = getPropertySetterProvider ?? throw new ArgumentNullException(nameof(getPropertySetterProvider));

            EffectModifier = effectModifier ?? throw new ArgumentNullException(nameof(effectModifier));
            TimelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
            ThemeColorPaletteFactory = themeColorPaletteFactory ?? throw new ArgumentNullException(nameof(themeColorPaletteFactory));
            ColorPickerStateViewModel = colorPickerStateViewModel ?? throw new ArgumentNullException(nameof(colorPickerStateViewModel));
            HistoryFreezer = historyFreezer ?? throw new ArgumentNullException(nameof(historyFreezer));
            PresetableEffectViewModel = presetableEffectViewModel ?? throw new ArgumentNullException(nameof(presetableEffectViewModel));

            // Bypass state is handled by a separate view model tied to the noise removal effect
            // type.
            BypassableEffectViewModel = new BypassableEffectViewModel(_propertiesPanel, EffectType.eEFFECT_NOISE_REMOVAL);
            PropertiesExpander = new PropertiesExpander();
        }



        public double Sensitivity
        {
            get { return _sensitivity; }
            set
            {
                // The UI property is named Sensitivity, but the value goes to the threshold
                // property, unscaled. Unlike in the emphasize effect, no revertable notification
                // follows.
                if (SetProperty(ref _sensitivity, value))
                {
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.kPropertyNoiseEffectThreshold, _sensitivity, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.kNoiseRemovalEffect));
                }
            }
        }

        /// <summary>
        /// Changes only through this setter, which UpdateRevertableProperties calls.
        /// </summary>
        public bool IsSensitivityRevertable
        {
            get => _isSensitivityRevertable;
            set
            {
                SetProperty(ref _isSensitivityRevertable, value);
            }
        }

        public double Amount
        {
            get { return _amount; }
            set
            {
                if (SetProperty(ref _amount, value))
                {
                    // Forwarded unscaled, and only when SetProperty reports a real change.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.kPropertyNoiseEffectAmount, _amount, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.kNoiseRemovalEffect));
                }
            }
        }

        public bool IsAmountRevertable
        {
            get => _isAmountRevertable;
            set
            {
                SetProperty(ref _isAmountRevertable, value);
            }
        }

        public NoiseTrainingType NoiseTrainingType
        {
            get => _noiseTrainingType;
            set
            {
                if (SetProperty(ref _noiseTrainingType, value))
                {
                    // IsNoiseTrainingTypeRevertable has no backing field, so its change must be
                    // announced here.
                    OnPropertyChanged(nameof(IsNoiseTrainingTypeRevertable));
                }
            }
        }

        /// <summary>
        /// Any type other than automatic counts as revertable, so kAnalyzed gives true.
        /// </summary>
        public bool IsNoiseTrainingTypeRevertable => NoiseTrainingType != NoiseTrainingType.kAutomatic;

        private void RevertAll()
        {
            // The training type is not in this list. It returns to automatic through
            // RevertAnalyzedTrainingCommand instead.
            var properties = new List<PropertyType>
            {
                PropertyType.kPropertyNoiseEffectThreshold,
                PropertyType.kPropertyNoiseEffectAmount
            };
            _propertiesPanel.RevertEffect(EffectType.eEFFECT_NOISE_REMOVAL, properties, _getPropertySetterProvider.GetRevertPropertySetter());
        }

        public ICommand RevertAllCommand
        {
            get
            {
                // The can-execute delegate always returns true, so the command is never disabled.
                return _revertAllCommand ?? (_revertAllCommand = new RelayCommand(() =>
                {
                    RevertAll();
                }, () => { return true; }));
            }
        }

        public ICommand RevertSensitivityCommand
        {
            get
            {
                return _revertSensitivityCommand ?? (_revertSensitivityCommand = new RelayCommand(() =>
                {
                    _propertiesPanel.RevertPropertyValue(PropertyType.kPropertyNoiseEffectThreshold, _getPropertySetterProvider.GetRevertPropertySetter());
                }, () => { return true; }));
            }
        }

        public ICommand RevertAmountCommand
        {
            get
            {
                return _revertAmountCommand ?? (_revertAmountCommand = new RelayCommand(() =>
                {
                    _propertiesPanel.RevertPropertyValue(PropertyType.kPropertyNoiseEffectAmount, _getPropertySetterProvider.GetRevertPropertySetter());
                }, () => { return true; }));
            }
        }

        /// <summary>
        /// The history freeze is started before the profile is generated and ended after it, so the
        /// generation runs inside one control edit of the isolate-audio kind.
        /// </summary>
        private void GenerateProfile(NoiseTrainingType type)
        {
            HistoryFreezer.StartControlEdit(FreezeType.kIsolateAudio);
            _propertiesPanel.GenerateNoiseRemovalProfile(type);
            HistoryFreezer.EndControlEdit(FreezeType.kIsolateAudio, false);
        }

        public ICommand AnalyzedTrainingCommand
        {
            get
            {
                // Can-execute asks the panel each time WPF re-queries, so the button follows the
                // panel's current ability to generate a profile.
                return _analyzedTrainingCommand ?? (_analyzedTrainingCommand = new RelayCommand(() =>
                {
                    GenerateProfile(NoiseTrainingType.kAnalyzed);
                }, () =>
                {
                    return _propertiesPanel.CanGenerateNoiseRemovalProfile();
                }));
            }
        }

        public ICommand RevertAnalyzedTrainingCommand
        {
            get
            {
                // Reverting the training does not call RevertPropertyValue. It regenerates the
                // profile with the automatic type.
                return _revertAnalyzedTrainingCommand ?? (_revertAnalyzedTrainingCommand = new RelayCommand(() =>
                {
                    GenerateProfile(NoiseTrainingType.kAutomatic);
                }, () =>
                {
                    return _propertiesPanel.CanGenerateNoiseRemovalProfile();
                }));
            }
        }

        public void UpdateNoiseTrainingType(string noiseTrainingName)
        {
            // Only the exact string matches the analyzed type. Any other text, including an empty
            // string, gives kAutomatic, and a null name throws because Equals is called on it.
            NoiseTrainingType = noiseTrainingName.Equals(AnalyzedTraining) ? NoiseTrainingType.kAnalyzed : NoiseTrainingType.kAutomatic;
        }

        public void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties)
        {
            // Each flag becomes true only if the sequence contains its property. An empty sequence
            // clears both.
            IsAmountRevertable = revertableProperties.Contains(PropertyType.kPropertyNoiseEffectAmount);
            IsSensitivityRevertable = revertableProperties.Contains(PropertyType.kPropertyNoiseEffectThreshold);
        }
    }
}
