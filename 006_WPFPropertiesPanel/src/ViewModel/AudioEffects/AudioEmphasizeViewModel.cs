/*
 * Connects the audio emphasize effect's controls to the properties panel. The amount, ramp-in
 * time, ramp-out time and ramp position each have a backing field, a setter that forwards changed
 * values to the panel, and a lazily built command that reverts that one property.
 * RevertEmphasizeCommand reverts all four at once. Bypass handling goes to a
 * BypassableEffectViewModel built for this effect type. The revertable flags are refreshed from
 * outside through UpdateRevertableProperties.
 */
using InteropDependencies.Effects;
using InteropDependencies.PropertiesPanel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFPropertiesPanel.Effects;
using WPFPropertiesPanel.Presets;

namespace WPFPropertiesPanel.ViewModel.AudioEffects
{
    public class AudioEmphasizeViewModel : ViewModelBase, IAudioEmphasizeViewModel
    {
        private readonly WPFCommonFiles.Interfaces.IPropertiesPanel _propertiesPanel;
        private readonly IGetPropertySetterProvider _getPropertySetterProvider;

        /// <summary>
        /// Command fields stay null until their property is first read, and each is then reused.
        /// </summary>
        private ICommand _revertEmphasizeCommand;

        private ICommand _revertEmphasizeAmountCommand;
        /// <summary>
        /// Held in the panel's percentage scale. The setter divides by 100 before sending, so 50
        /// here is sent as 0.5.
        /// </summary>
        private double _emphasizeAmount;

        private ICommand _revertEmphasizeRampInCommand;
        private double _rampInTime;

        private ICommand _revertEmphasizeRampOutCommand;
        private double _rampOutTime;

        private ICommand _revertEmphasizeRampPositionCommand;
        private int _rampValue;

        /// <summary>
        /// These flags change only through their setters, which UpdateRevertableProperties calls.
        /// </summary>
        private bool _isEmphasizeAmountRevertable;
        private bool _isEmphasizeRampInRevertable;
        private bool _isEmphasizeRampOutRevertable;
        private bool _isEmphasizeRampPositionRevertable;

        public ITimelineSelectionState TimelineSelectionState { get; }
        public IBypassableEffectViewModel BypassableEffectViewModel { get; }
        public IPropertiesExpander PropertiesExpander { get; }
        public IEffectModifier EffectModifier { get; }
        public IPresetableEffectViewModel PresetableEffectViewModel { get; }

        public AudioEmphasizeViewModel(ITimelineSelectionState timelineSelectionState,
                                       WPFCommonFiles.Interfaces.IPropertiesPanel propertiesPanel,
                                       IGetPropertySetterProvider getPropertySetter,
                                       IEffectModifier effectModifier,
                                       IPresetableEffectViewModel presetableEffectViewModel)
        {
            TimelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _getPropertySetterProvider = getPropertySetter ?? throw new ArgumentNullException(nameof(getPropertySetter));
            EffectModifier = effectModifier ?? throw new ArgumentNullException(nameof(effectModifier));
            PresetableEffectViewModel = presetableEffectViewModel ?? throw new ArgumentNullException(nameof(presetableEffectViewModel));

            // Bypass state is handled by a separate view model tied to the emphasize effect type.
            BypassableEffectViewModel = new BypassableEffectViewModel(_propertiesPanel, EffectType.eEFFECT_AUDIO_EMPHASIZE);
            PropertiesExpander = new PropertiesExpander();

            // The three choices appear in the order Outside, Span, Inside. RampPositionItem gives
            // them the codes 0, 1 and 2.
            RampPositions = new List<RampPositionItem>()
            {
                new RampPositionItem(RampPosition.Outside),
                new RampPositionItem(RampPosition.Span),
                new RampPositionItem(RampPosition.Inside)
            };
        }

        public ICommand RevertEmphasizeCommand
        {
            get
            {
                // Built on first read, so bindings receive the same command instance on every
                // read.
                return _revertEmphasizeCommand ?? (_revertEmphasizeCommand = new RelayCommand(RevertEmphasize));
            }
        }

        private void RevertEmphasize()
        {
            // The same four properties that the individual revert commands and
            // UpdateRevertableProperties handle, reverted together in one call.
            var properties = new List<PropertyType>
            {
                PropertyType.kPropertyAudioEmphasizeAmount,
                PropertyType.kPropertyAudioEmphasizeRampIn,
                PropertyType.kPropertyAudioEmphasizeRampOut,
                PropertyType.kPropertyAudioEmphasizeRampPosition
            };
            _propertiesPanel.RevertEffect(EffectType.eEFFECT_AUDIO_EMPHASIZE, properties, _getPropertySetterProvider.GetRevertPropertySetter());
        }

        public ICommand RevertEmphasizeAmountCommand
        {
            get
            {
                return _revertEmphasizeAmountCommand ?? (_revertEmphasizeAmountCommand = new RelayCommand(() =>
                {
                    // Reverts only the amount, using the revert setter rather than the UI setter
                    // used for edits.
                    _propertiesPanel.RevertPropertyValue(PropertyType.kPropertyAudioEmphasizeAmount, _getPropertySetterProvider.GetRevertPropertySetter());
                }));
            }
        }

        public double EmphasizeAmount
        {
            get { return _emphasizeAmount; }
            set
            {
                // SetProperty returns false for an unchanged value, so setting the same amount
                // again sends nothing to the panel.
                if (SetProperty(ref _emphasizeAmount, value))
                {
                    _emphasizeAmount = value;
                    // The panel receives a fraction. For example, 75 in the UI becomes 0.75.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.kPropertyAudioEmphasizeAmount, value / 100.0, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.kAudioEffectUI));
                    // This only prompts bindings to read the flag again. The flag's value itself
                    // changes only through its setter.
                    OnPropertyChanged(nameof(IsEmphasizeAmountRevertable));
                }
            }
        }

        public ICommand RevertEmphasizeRampInCommand
        {
            get
            {
                return _revertEmphasizeRampInCommand ?? (_revertEmphasizeRampInCommand = new RelayCommand(() =>
                {
                    _propertiesPanel.RevertPropertyValue(PropertyType.kPropertyAudioEmphasizeRampIn, _getPropertySetterProvider.GetRevertPropertySetter());
                }));
            }
        }

        public double RampInTime
        {
            get { return _rampInTime; }
            set
            {
                if (SetProperty(ref _rampInTime, value))
                {
                    // Unlike the amount, the time is forwarded unscaled and through the
                    // time-specific panel call.
                    _propertiesPanel.ChangeEffectTimePropertyValue(PropertyType.kPropertyAudioEmphasizeRampIn, value, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.kAudioEffectUI));
                    OnPropertyChanged(nameof(IsEmphasizeRampInRevertable));
                }
            }
        }

        public ICommand RevertEmphasizeRampOutCommand
        {
            get
            {
                return _revertEmphasizeRampOutCommand ?? (_revertEmphasizeRampOutCommand = new RelayCommand(() =>
                {
                    _propertiesPanel.RevertPropertyValue(PropertyType.kPropertyAudioEmphasizeRampOut, _getPropertySetterProvider.GetRevertPropertySetter());
                }));
            }
        }

        public double RampOutTime
        {
            get { return _rampOutTime; }
            set
            {
                if (SetProperty(ref _rampOutTime, value))
                {
                    // Same as the ramp-in setter: the value goes unscaled and the matching
                    // revertable flag is re-announced.
                    _propertiesPanel.ChangeEffectTimePropertyValue(PropertyType.kPropertyAudioEmphasizeRampOut, value, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.kAudioEffectUI));
                    OnPropertyChanged(nameof(IsEmphasizeRampOutRevertable));
                }
            }
        }

        public ICommand RevertEmphasizeRampPositionCommand
        {
            get
            {
                return _revertEmphasizeRampPositionCommand ?? (_revertEmphasizeRampPositionCommand = new RelayCommand(() =>
                {
                    _propertiesPanel.RevertPropertyValue(PropertyType.kPropertyAudioEmphasizeRampPosition, _getPropertySetterProvider.GetRevertPropertySetter());
                }));
            }
        }

        /// <summary>
        /// A fixed list built in the constructor for the ramp position picker.
        /// </summary>
        public IEnumerable<RampPositionItem> RampPositions { get; }

        public int RampValue
        {
            get { return _rampValue; }
            set
            {
                if (SetProperty(ref _rampValue, value))
                {
                    // The integer is sent as is through the int-specific panel call, so it should
                    // be one of the codes RampPositionItem produces.
                    _propertiesPanel.ChangeEffectIntPropertyValue(PropertyType.kPropertyAudioEmphasizeRampPosition, value, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.kAudioEffectUI));
                    OnPropertyChanged(nameof(IsEmphasizeRampPositionRevertable));
                }
            }
        }

        public bool IsEmphasizeAmountRevertable
        {
            get => _isEmphasizeAmountRevertable;

            set
            {
                SetProperty(ref _isEmphasizeAmountRevertable, value);
            }
        }

        public bool IsEmphasizeRampInRevertable
        {
            get => _isEmphasizeRampInRevertable;
            set
            {
                SetProperty(ref _isEmphasizeRampInRevertable, value);
            }
        }

        public bool IsEmphasizeRampOutRevertable
        {
            get => _isEmphasizeRampOutRevertable;
            set
            {
                SetProperty(ref _isEmphasizeRampOutRevertable, value);
            }
        }

        public bool IsEmphasizeRampPositionRevertable
        {
            get => _isEmphasizeRampPositionRevertable;
            set
            {
                SetProperty(ref _isEmphasizeRampPositionRevertable, value);
            }
        }

        /// <summary>
        /// Each flag becomes true only if the sequence contains its property. An empty sequence
        /// clears all four, and a null sequence makes Contains throw. The sequence is enumerated
        /// once for each flag.
        /// </summary>
        public void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties)
        {
            IsEmphasizeAmountRevertable = revertableProperties.Contains(PropertyType.kPropertyAudioEmphasizeAmount);
            IsEmphasizeRampInRevertable = revertableProperties.Contains(PropertyType.kPropertyAudioEmphasizeRampIn);
            IsEmphasizeRampOutRevertable = revertableProperties.Contains(PropertyType.kPropertyAudioEmphasizeRampOut);
            IsEmphasizeRampPositionRevertable = revertableProperties.Contains(PropertyType.kPropertyAudioEmphasizeRampPosition);
        }
    }
}
