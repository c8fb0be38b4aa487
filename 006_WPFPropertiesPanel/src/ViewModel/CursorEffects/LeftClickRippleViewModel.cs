/*
 * Exposes the left click ripple effect's size, intensity, duration and show-before setting for
 * binding. Every changed value is forwarded to the properties panel, and commands revert one
 * property or the whole group. Each value setter stores the value with SetProperty and, only when
 * it reports a change, sends it to IPropertiesPanel under the matching PropertyType. That call
 * includes a setter obtained from IGetPropertySetterProvider for the LeftClickRipple category.
 * Revert commands ask the panel to restore values using a revert setter. The Is*Revertable flags
 * are not read by those commands and change only when a caller passes the current revertable list
 * to UpdateRevertableProperties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using WPFCommonFiles;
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
    /// The view model for the Left Click Ripple effect in the properties panel.
    /// </summary>
    public class LeftClickRippleViewModel : ViewModelBase, ILeftClickRippleViewModel
    {
        /// <summary>
        /// Shared target for every value change and revert, and the panel given to the bypass view
        /// model built in the constructor. It is set once and cannot be null after construction.
        /// </summary>
        private readonly WPFCommonFiles.Interfaces.IPropertiesPanel _propertiesPanel;
        /// <summary>
        /// Queried at call time, not cached: each value change asks it for a property setter and
        /// each revert asks it for a revert setter.
        /// </summary>
        private readonly IGetPropertySetterProvider _getPropertySetterProvider;

        /// <summary>
        /// Each value field holds the last value accepted by its property, and each Is*Revertable
        /// field holds the flag last computed by UpdateRevertableProperties.
        /// </summary>
        private double _size;
        private bool _isSizeRevertable;
        private double _intensity;
        private bool _isIntensityRevertable;
        private double _duration;
        private bool _isDurationRevertable;
        /// <summary>
        /// Nullable, so null can be stored and raised as a change even though the setter never
        /// sends null to the panel.
        /// </summary>
        private bool? _shouldShowBefore;
        private bool _isShouldShowBeforeRevertable;

        /// <summary>
        /// Command backing fields start null and are filled on the first read of the matching
        /// property; every later read returns that same instance.
        /// </summary>
        private ICommand _revertAllCommand;
        private ICommand _revertSizeCommand;
        private ICommand _revertIntensityCommand;
        private ICommand _revertDurationCommand;
        private ICommand _revertShouldShowBeforeCommand;

        public IEffectModifier EffectModifier { get; }

        public ITimelineSelectionState TimelineSelectionState { get; }

        public Theming.Colors.IThemeColorPaletteFactory ThemeColorPaletteFactory { get; }

        public IColorPickerStateViewModel ColorPickerStateViewModel { get; }

        public IHistoryFreezer HistoryFreezer { get; }

        public IBypassableEffectViewModel BypassableEffectViewModel { get; }

        public IPropertiesExpander PropertiesExpander { get; }

        public IPresetableEffectViewModel PresetableEffectViewModel { get; }

        /// <summary>
        /// Constructs a new instance of LeftClickRippleViewModel.
        /// </summary>
        public LeftClickRippleViewModel(
                WPFCommonFiles.Interfaces.IPropertiesPanel propertiesPanel,
                IGetPropertySetterProvider getPropertySetterProvider,
                IEffectModifier effectModifier,
                ITimelineSelectionState timelineSelectionState,
                Theming.Colors.IThemeColorPaletteFactory themeColorPaletteFactory,
                IColorPickerStateViewModel colorPickerStateViewModel,
                IHistoryFreezer historyFreezer,
                IPresetableEffectViewModel presetableEffectViewModel)
        {
            // Each injected dependency is null-checked in parameter order, so the
            // ArgumentNullException names the first missing one and construction stops before any
            // further field is set.
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _getPropertySetterProvider = getPropertySetterProvider ?? throw new ArgumentNullException(nameof(getPropertySetterProvider));
            EffectModifier = effectModifier ?? throw new ArgumentNullException(nameof(effectModifier));
            TimelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
            ThemeColorPaletteFactory = themeColorPaletteFactory ?? throw new ArgumentNullException(nameof(themeColorPaletteFactory));
            ColorPickerStateViewModel = colorPickerStateViewModel ?? throw new ArgumentNullException(nameof(colorPickerStateViewModel));
            HistoryFreezer = historyFreezer ?? throw new ArgumentNullException(nameof(historyFreezer));
            PresetableEffectViewModel = presetableEffectViewModel ?? throw new ArgumentNullException(nameof(presetableEffectViewModel));

            // Built here rather than injected, and it reuses the panel assigned above, so
            // _propertiesPanel must be set before this line runs.
            BypassableEffectViewModel = new BypassableEffectViewModel(_propertiesPanel, InteropDependencies.Effects.EffectType.LeftClickRipple);
            PropertiesExpander = new PropertiesExpander();
        }

        #region Properties

        public double Size
        {
            get => _size;
            set
            {
                // The panel is called only when SetProperty returns true, so assigning the current
                // size again sends nothing.
                if (SetProperty(ref _size, value))
                {
                    // Size is sent as it is, with no percent scaling, and the setter is fetched
                    // fresh for this one change.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(
                            InteropDependencies.PropertiesPanel.PropertyType.LeftClickRippleSize,
                            _size,
                            _getPropertySetterProvider.GetPropertySetter(PropertyCategory.LeftClickRipple));
                }
            }
        }

        public bool IsSizeRevertable
        {
            get => _isSizeRevertable;
            set => SetProperty(ref _isSizeRevertable, value);
        }

        public double Intensity
        {
            get => _intensity;
            set
            {
                // Same pattern as Size: intensity is sent unscaled and only when SetProperty
                // reports a change.
                if (SetProperty(ref _intensity, value))
                {
                    _propertiesPanel.ChangeEffectDoublePropertyValue(
                            InteropDependencies.PropertiesPanel.PropertyType.LeftClickRippleIntensity,
                            _intensity,
                            _getPropertySetterProvider.GetPropertySetter(PropertyCategory.LeftClickRipple));
                }
            }
        }

        public bool IsIntensityRevertable
        {
            get => _isIntensityRevertable;
            set => SetProperty(ref _isIntensityRevertable, value);
        }

        public double Duration
        {
            get => _duration;
            set
            {
                // Duration follows the same rule: unscaled, and forwarded only on a reported
                // change.
                if (SetProperty(ref _duration, value))
                {
                    _propertiesPanel.ChangeEffectDoublePropertyValue(
                            InteropDependencies.PropertiesPanel.PropertyType.LeftClickRippleDuration,
                            _duration,
                            _getPropertySetterProvider.GetPropertySetter(PropertyCategory.LeftClickRipple));
                }
            }
        }

        public bool IsDurationRevertable
        {
            get => _isDurationRevertable;
            set => SetProperty(ref _isDurationRevertable, value);
        }

        public bool? ShouldShowBefore
        {
            get => _shouldShowBefore;
            set
            {
                // A change to null passes SetProperty but fails HasValue, so bindings are notified
                // while the panel is left untouched.
                if (SetProperty(ref _shouldShowBefore, value) && _shouldShowBefore.HasValue)
                {
                    // The flag travels as a double: true sends 25.0 and false sends 100.0 for
                    // LeftClickRippleShowBefore.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(
                            InteropDependencies.PropertiesPanel.PropertyType.LeftClickRippleShowBefore,
                            _shouldShowBefore.Value ? 25.0 : 100.0,
                            _getPropertySetterProvider.GetPropertySetter(PropertyCategory.LeftClickRipple));
                }
            }
        }

        public bool IsShouldShowBeforeRevertable
        {
            get => _isShouldShowBeforeRevertable;
            set => SetProperty(ref _isShouldShowBeforeRevertable, value);
        }

        #endregion

        #region Commands

        /// <summary>
        /// Reverts all four ripple properties in one RevertEffect call that names the effect type
        /// alongside the list. A property added to this view model must also be added here, or
        /// Revert All will skip it.
        /// </summary>
        private void RevertAll()
        {
            List<InteropDependencies.PropertiesPanel.PropertyType> groupTypes =
                new List<InteropDependencies.PropertiesPanel.PropertyType>
                {
                    InteropDependencies.PropertiesPanel.PropertyType.LeftClickRippleSize,
                    InteropDependencies.PropertiesPanel.PropertyType.LeftClickRippleIntensity,
                    InteropDependencies.PropertiesPanel.PropertyType.LeftClickRippleDuration,
                    InteropDependencies.PropertiesPanel.PropertyType.LeftClickRippleShowBefore,
                };
            _propertiesPanel.RevertEffect(
                    InteropDependencies.Effects.EffectType.LeftClickRipple,
                    groupTypes,
                    _getPropertySetterProvider.GetRevertPropertySetter());
        }

        /// <summary>
        /// CanExecute always returns true, so RevertAll runs even when no Is*Revertable flag is
        /// set.
        /// </summary>
        public ICommand RevertAllCommand =>
            _revertAllCommand ?? (_revertAllCommand = new RelayCommand(
                () => RevertAll(),
                () => true));
        public ICommand RevertSizeCommand =>
            _revertSizeCommand ?? (_revertSizeCommand = new RelayCommand(
                () => _propertiesPanel.RevertPropertyValue(InteropDependencies.PropertiesPanel.PropertyType.LeftClickRippleSize,
                _getPropertySetterProvider.GetRevertPropertySetter()),
                () => true)); // Always enabled to match what the left click scope is doing.
        public ICommand RevertIntensityCommand =>
            _revertIntensityCommand ?? (_revertIntensityCommand = new RelayCommand(
                () => _propertiesPanel.RevertPropertyValue(InteropDependencies.PropertiesPanel.PropertyType.LeftClickRippleIntensity,
                _getPropertySetterProvider.GetRevertPropertySetter()),
                () => true)); // Always enabled to match what the left click scope is doing.
        public ICommand RevertDurationCommand =>
            _revertDurationCommand ?? (_revertDurationCommand = new RelayCommand(
                () => _propertiesPanel.RevertPropertyValue(InteropDependencies.PropertiesPanel.PropertyType.LeftClickRippleDuration,
                _getPropertySetterProvider.GetRevertPropertySetter()),
                () => true)); // Always enabled to match what the left click scope is doing.
        /// <summary>
        /// Restores the single show-before value through the panel, with a revert setter fetched
        /// when the command executes.
        /// </summary>
        public ICommand RevertShouldShowBeforeCommand =>
            _revertShouldShowBeforeCommand ?? (_revertShouldShowBeforeCommand = new RelayCommand(
                () => _propertiesPanel.RevertPropertyValue(
                    InteropDependencies.PropertiesPanel.PropertyType.LeftClickRippleShowBefore,
                    _getPropertySetterProvider.GetRevertPropertySetter()),
                () => true));

        #endregion

        /// <summary>
        /// Each flag becomes true only if its PropertyType appears in the sequence, and types
        /// belonging to other effects are ignored. The sequence is enumerated once per Contains
        /// call, so it must yield the same items on every pass; a null sequence throws
        /// ArgumentNullException at the first Contains. For example, a list holding only
        /// LeftClickRippleDuration sets IsDurationRevertable to true and the other three flags to
        /// false.
        /// </summary>
        public void UpdateRevertableProperties(IEnumerable<InteropDependencies.PropertiesPanel.PropertyType> revertableProperties)
        {
            // Sizing properties
            IsSizeRevertable = revertableProperties.Contains(InteropDependencies.PropertiesPanel.PropertyType.LeftClickRippleSize);
            IsIntensityRevertable = revertableProperties.Contains(InteropDependencies.PropertiesPanel.PropertyType.LeftClickRippleIntensity);

            // Timing Properties
            IsDurationRevertable = revertableProperties.Contains(InteropDependencies.PropertiesPanel.PropertyType.LeftClickRippleDuration);

            // Appear Order Properties
            IsShouldShowBeforeRevertable = revertableProperties.Contains(InteropDependencies.PropertiesPanel.PropertyType.LeftClickRippleShowBefore);
        }
    }
}
