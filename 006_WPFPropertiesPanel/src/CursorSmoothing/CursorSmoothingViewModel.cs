/*
 * Backs the cursor smoothing section with four settings: duration, delay, easing and lingering.
 * Each setting has a revertable flag and a revert command. When a setting's value changes, the new
 * value goes to the properties panel along with a setter obtained from the setter provider. The
 * revert commands ask the panel to restore one property, or all four for the whole effect.
 * UpdateCursorSmoothingRevertableProperties refreshes the four flags from a list of property
 * types. Easing and lingering are nullable, so a mixed selection can show an indeterminate state
 * without pushing anything to the panel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using InteropDependencies.Effects;
using InteropDependencies.PropertiesPanel;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFPropertiesPanel.Effects;
using WPFPropertiesPanel.Presets;
using WPFPropertiesPanel.ViewModel;

namespace WPFPropertiesPanel.CursorSmoothing
{
    public class CursorSmoothingViewModel : ViewModelBase, ICursorSmoothingViewModel
    {
        /// <summary>
        /// Receives every change and revert; each call also carries a setter object taken from
        /// _getPropertySetterProvider at the time of the call.
        /// </summary>
        private readonly IPropertiesPanel _propertiesPanel;
        private readonly IGetPropertySetterProvider _getPropertySetterProvider;

        public ITimelineSelectionState TimelineSelectionState { get; }
        public IEffectModifier EffectModifier { get; }
        public IBypassableEffectViewModel BypassableEffectViewModel { get; }
        public IPropertiesExpander PropertiesExpander { get; }
        public IPresetableEffectViewModel PresetableEffectViewModel { get; }
        private ICommand _revertCursorSmoothingCommand;
        private double _duration;
        private bool _isDurationRevertable;
        private ICommand _revertDurationCommand;
        private double _delay;
        private bool _isDelayRevertable;
        private ICommand _revertDelayCommand;
        /// <summary>
        /// Null means indeterminate; while it is null, nothing is sent to the panel for easing.
        /// </summary>
        private bool? _easing;
        private bool _isEasingIndeterminate;
        private bool _isEasingRevertable;
        private ICommand _revertEasingCommand;
        private bool? _lingering;
        private bool _isLingeringIndeterminate;
        private bool _isLingeringRevertable;
        private ICommand _revertLingeringCommand;

        /// <summary>
        /// Leaves every dependency, BypassableEffectViewModel and PropertiesExpander null, while
        /// the value setters and commands call into _propertiesPanel.
        /// </summary>
        internal CursorSmoothingViewModel() { }

        public CursorSmoothingViewModel(
            ITimelineSelectionState timelineSelectionState,
            IPropertiesPanel propertiesPanel,
            IGetPropertySetterProvider getPropertySetterProvider,
            IEffectModifier effectModifier,
            IPresetableEffectViewModel presetableEffectViewModel)
        {
            TimelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _getPropertySetterProvider = getPropertySetterProvider ?? throw new ArgumentNullException(nameof(getPropertySetterProvider));
            EffectModifier = effectModifier ?? throw new ArgumentNullException(nameof(effectModifier));
            PresetableEffectViewModel = presetableEffectViewModel ?? throw new ArgumentNullException(nameof(presetableEffectViewModel));

            // Built here rather than passed in, and bound to the same panel and the cursor
            // smoothing effect type.
            BypassableEffectViewModel = new BypassableEffectViewModel(_propertiesPanel, EffectType.CursorSmoothing);
            PropertiesExpander = new PropertiesExpander();
        }

        private void RevertCursorSmoothing()
        {
            // The whole-effect revert covers exactly these four properties; a setting left out of
            // this list is not restored by RevertCursorSmoothingCommand.
            var propertiesToRevert =
                new List<PropertyType>
                {
                    PropertyType.CursorSmoothingDuration,
                    PropertyType.CursorSmoothingDelay,
                    PropertyType.CursorSmoothingEasing,
                    PropertyType.CursorSmoothingLingering
                };
            _propertiesPanel.RevertEffect(EffectType.CursorSmoothing, propertiesToRevert, _getPropertySetterProvider.GetRevertPropertySetter());
        }

        /// <summary>
        /// Created on first access and cached, so every binding shares one instance; it can always
        /// execute.
        /// </summary>
        public ICommand RevertCursorSmoothingCommand => 
            _revertCursorSmoothingCommand ?? (_revertCursorSmoothingCommand = new RelayCommand(() => RevertCursorSmoothing(), () => true));

        public double Duration
        {
            get
            {
                return _duration;
            }
            set
            {
                // The panel is updated only when SetProperty reports a change, so assigning the
                // current value sends nothing.
                if (SetProperty(ref _duration, value, nameof(Duration)))
                {
                    // Duration and delay go through the panel's time-value call, while easing and
                    // lingering use the double-value call.
                    _propertiesPanel.ChangeEffectTimePropertyValue(PropertyType.CursorSmoothingDuration, value, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.CursorSmoothing));
                }
            }
        }

        public bool IsDurationRevertable
        {
            get
            {
                return _isDurationRevertable;
            }
            set
            {
                SetProperty(ref _isDurationRevertable, value, nameof(IsDurationRevertable));
            }
        }

        /// <summary>
        /// Reverts only duration, unlike RevertCursorSmoothingCommand, which restores all four
        /// settings.
        /// </summary>
        public ICommand RevertDurationCommand => 
            _revertDurationCommand ?? (_revertDurationCommand = new RelayCommand(() => _propertiesPanel.RevertPropertyValue(PropertyType.CursorSmoothingDuration, _getPropertySetterProvider.GetRevertPropertySetter()), () => true));

        public double Delay
        {
            get
            {
                return _delay;
            }
            set
            {
                if (SetProperty(ref _delay, value, nameof(Delay)))
                {
                    _propertiesPanel.ChangeEffectTimePropertyValue(PropertyType.CursorSmoothingDelay, value, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.CursorSmoothing));
                }
            }
        }

        public bool IsDelayRevertable
        {
            get
            {
                return _isDelayRevertable;
            }
            set
            {
                SetProperty(ref _isDelayRevertable, value, nameof(IsDelayRevertable));
            }
        }

        public ICommand RevertDelayCommand => 
            _revertDelayCommand ?? (_revertDelayCommand = new RelayCommand(() => _propertiesPanel.RevertPropertyValue(PropertyType.CursorSmoothingDelay, _getPropertySetterProvider.GetRevertPropertySetter()), () => true));

        public bool? Easing
        {
            get
            {
                return _easing;
            }
            set
            {
                if (SetProperty(ref _easing, value, nameof(Easing)))
                {
                    // A null value only updates the binding; the panel keeps whatever easing it
                    // had.
                    if (_easing.HasValue)
                    {
                        // The two-state choice is sent as a number: true sends 3 and false sends
                        // 0.
                        _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.CursorSmoothingEasing, _easing.Value ? 3d : 0d, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.CursorSmoothing));
                    }
                }
            }
        }

        public bool IsEasingIndeterminate
        {
            get
            {
                return _isEasingIndeterminate;
            }
            set
            {
                SetProperty(ref _isEasingIndeterminate, value, nameof(IsEasingIndeterminate));
                // Setting this to true also clears Easing, and that null is never sent to the
                // panel. Setting it to false leaves Easing null until a value is assigned.
                if (_isEasingIndeterminate)
                {
                    Easing = null;
                }
            }
        }

        public bool IsEasingRevertable
        {
            get
            {
                return _isEasingRevertable;
            }
            set
            {
                SetProperty(ref _isEasingRevertable, value, nameof(IsEasingRevertable));
            }
        }

        public ICommand RevertEasingCommand => 
            _revertEasingCommand ?? (_revertEasingCommand = new RelayCommand(() => _propertiesPanel.RevertPropertyValue(PropertyType.CursorSmoothingEasing, _getPropertySetterProvider.GetRevertPropertySetter()), () => true));

        public bool? Lingering
        {
            get
            {
                return _lingering;
            }
            set
            {
                if (SetProperty(ref _lingering, value, nameof(Lingering)))
                {
                    if (_lingering.HasValue)
                    {
                        // True sends 1 and false sends 0, unlike easing, where true sends 3.
                        _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.CursorSmoothingLingering, _lingering.Value ? 1d : 0d, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.CursorSmoothing));
                    }
                }
            }
        }

        public bool IsLingeringIndeterminate
        {
            get
            {
                return _isLingeringIndeterminate;
            }
            set
            {
                SetProperty(ref _isLingeringIndeterminate, value, nameof(IsLingeringIndeterminate));
                // Same rule as easing: the cleared value is shown as indeterminate and nothing
                // reaches the panel.
                if (_isLingeringIndeterminate)
                {
                    Lingering = null;
                }
            }
        }

        public bool IsLingeringRevertable
        {
            get
            {
                return _isLingeringRevertable;
            }
            set
            {
                SetProperty(ref _isLingeringRevertable, value, nameof(IsLingeringRevertable));
            }
        }

        public ICommand RevertLingeringCommand => 
            _revertLingeringCommand ?? (_revertLingeringCommand = new RelayCommand(() => _propertiesPanel.RevertPropertyValue(PropertyType.CursorSmoothingLingering, _getPropertySetterProvider.GetRevertPropertySetter()), () => true));

        /// <summary>
        /// Each flag is true only if its property type appears in the sequence, so an empty
        /// sequence turns all four off. The sequence is enumerated once per flag, and a null
        /// sequence makes the first Contains throw ArgumentNullException.
        /// </summary>
        public void UpdateCursorSmoothingRevertableProperties(IEnumerable<PropertyType> revertableProperties)
        {
            IsDurationRevertable = revertableProperties.Contains(PropertyType.CursorSmoothingDuration);
            IsDelayRevertable = revertableProperties.Contains(PropertyType.CursorSmoothingDelay);
            IsEasingRevertable = revertableProperties.Contains(PropertyType.CursorSmoothingEasing);
            IsLingeringRevertable = revertableProperties.Contains(PropertyType.CursorSmoothingLingering);
        }
    }
}
