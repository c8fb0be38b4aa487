/*
 * Exposes the click-warp effect's size, intensity, duration and show-before flag as bindable
 * properties and forwards each change to the properties panel. Each setter stores its value
 * through SetProperty and, only when that returns true, sends it with the setter the provider
 * gives for the LeftClickWarpEffect category. Revert commands ask the panel to restore one
 * property or the whole ClickWarp effect using the provider's revert setter.
 * UpdateRevertableProperties recomputes the four Is…Revertable flags from the set of property
 * types that can currently be reverted.
 */
namespace WPFPropertiesPanel.ViewModel.CursorEffects
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Input;

    using WPFCommonFiles.Interfaces;
    using WPFCommonFiles.ViewModel;

    using WPFPropertiesPanel.Effects;
    using WPFPropertiesPanel.Presets;
    using WPFCommonViewModel.Command;
    using Theming.Colors;

    public class LeftClickWarpViewModel : WPFCommonViewModel.ViewModel.ViewModelBase, ILeftClickWarpViewModel
    {
        /// <summary>
        /// The panel receives every edit and revert; the provider supplies the LeftClickWarpEffect
        /// setter for edits and the revert setter for reverts.
        /// </summary>
        private readonly IPropertiesPanel _propertiesPanel;
        private readonly IGetPropertySetterProvider _getPropertySetterProvider;

        /// <summary>
        /// Each backing value has a matching Is…Revertable flag that UpdateRevertableProperties
        /// recomputes; the flags are never sent to the panel.
        /// </summary>
        private double _size;
        private bool _isSizeRevertable;

        private double _intensity;
        private bool _isIntensityRevertable;

        private double _duration;
        private bool _isDurationRevertable;

        /// <summary>
        /// Nullable so the property can hold no value; assigning null is stored but sends nothing.
        /// </summary>
        private bool? _shouldShowBefore;
        private bool _isShouldShowBeforeRevertable;

        /// <summary>
        /// Filled lazily on first read of the matching command property, then reused.
        /// </summary>
        private ICommand _revertAllCommand;

        private ICommand _revertSizeCommand;
        private ICommand _revertIntensityCommand;
        private ICommand _revertDurationCommand;
        private ICommand _revertShouldShowBeforeCommand;

        public IEffectModifier EffectModifier { get; }
        public ITimelineSelectionState TimelineSelectionState { get; }
        public IThemeColorPaletteFactory ThemeColorPaletteFactory { get; }
        public IColorPickerStateViewModel ColorPickerStateViewModel { get; }
        public IHistoryFreezer HistoryFreezer { get; }
        public IBypassableEffectViewModel BypassableEffectViewModel { get; }
        public IPropertiesExpander PropertiesExpander { get; }
        public IPresetableEffectViewModel PresetableEffectViewModel { get; }

        public LeftClickWarpViewModel(IPropertiesPanel propertiesPanel,
            IGetPropertySetterProvider getPropertySetterProvider,
            IEffectModifier effectModifier,
            ITimelineSelectionState timelineSelectionState,
            IThemeColorPaletteFactory themeColorPaletteFactory,
            IColorPickerStateViewModel colorPickerStateViewModel,
            IHistoryFreezer historyFreezer,
            IPresetableEffectViewModel presetableEffectViewModel)
        {
            // All dependencies are required; a null argument throws ArgumentNullException.
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _getPropertySetterProvider = getPropertySetterProvider ?? throw new ArgumentNullException(nameof(getPropertySetterProvider));

            EffectModifier = effectModifier ?? throw new ArgumentNullException(nameof(effectModifier));
            TimelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
            ThemeColorPaletteFactory = themeColorPaletteFactory ?? throw new ArgumentNullException(nameof(themeColorPaletteFactory));
            ColorPickerStateViewModel = colorPickerStateViewModel ?? throw new ArgumentNullException(nameof(colorPickerStateViewModel));
            HistoryFreezer = historyFreezer ?? throw new ArgumentNullException(nameof(historyFreezer));
            PresetableEffectViewModel = presetableEffectViewModel ??
                throw new ArgumentNullException(nameof(presetableEffectViewModel));

            // Built here, not injected: the bypass view model is bound to the ClickWarp effect
            // type on the same panel.
            BypassableEffectViewModel = new BypassableEffectViewModel(_propertiesPanel, InteropDependencies.Effects.EffectType.ClickWarp);
            PropertiesExpander = new PropertiesExpander();
        }

        #region User Input and UI Properties
        public double Size
        {
            get { return _size; }
            set
            {
                // Only a change reported by SetProperty reaches the panel, so reassigning the
                // current value sends nothing.
                if (SetProperty(ref _size, value))
                {
                    // Size, intensity and duration are all sent exactly as stored, with no
                    // scaling.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(InteropDependencies.PropertiesPanel.PropertyType.ClickWarpSize,
                        _size,
                        _getPropertySetterProvider.GetPropertySetter(WPFCommonFiles.DataTypes.PropertyCategory.LeftClickWarpEffect));
                }
            }
        }
        public bool IsSizeRevertable
        {
            get { return _isSizeRevertable; }
            set { SetProperty(ref _isSizeRevertable, value); }
        }

        public double Intensity
        {
            get { return _intensity; }
            set
            {
                if (SetProperty(ref _intensity, value))
                {
                    _propertiesPanel.ChangeEffectDoublePropertyValue(InteropDependencies.PropertiesPanel.PropertyType.ClickWarpIntensity,
                        _intensity,
                        _getPropertySetterProvider.GetPropertySetter(WPFCommonFiles.DataTypes.PropertyCategory.LeftClickWarpEffect));
                }
            }
        }
        public bool IsIntensityRevertable
        {
            get { return _isIntensityRevertable; }
            set { SetProperty(ref _isIntensityRevertable, value); }
        }

        public double Duration
        {
            get { return _duration; }
            set
            {
                if (SetProperty(ref _duration, value))
                {
                    _propertiesPanel.ChangeEffectDoublePropertyValue(InteropDependencies.PropertiesPanel.PropertyType.ClickWarpDuration,
                        _duration,
                        _getPropertySetterProvider.GetPropertySetter(WPFCommonFiles.DataTypes.PropertyCategory.LeftClickWarpEffect));
                }
            }
        }
        public bool IsDurationRevertable
        {
            get { return _isDurationRevertable; }
            set { SetProperty(ref _isDurationRevertable, value); }
        }

        public bool? ShouldShowBefore
        {
            get { return _shouldShowBefore; }
            set
            {
                // Null is filtered out by HasValue; otherwise true is sent as 25 and false as 100.
                if (SetProperty(ref _shouldShowBefore, value) && _shouldShowBefore.HasValue)
                {
                    _propertiesPanel.ChangeEffectDoublePropertyValue(InteropDependencies.PropertiesPanel.PropertyType.ClickWarpShouldShowBefore,
                        _shouldShowBefore.Value ?
                        25 :
                        100,
                        _getPropertySetterProvider.GetPropertySetter(WPFCommonFiles.DataTypes.PropertyCategory.LeftClickWarpEffect));
                }
            }
        }
        public bool IsShouldShowBeforeRevertable
        {
            get { return _isShouldShowBeforeRevertable; }
            set { SetProperty(ref _isShouldShowBeforeRevertable, value); }
        }
        #endregion

        /// <summary>
        /// Lists all four click-warp property types and reverts them through the effect-level call
        /// for ClickWarp.
        /// </summary>
        private void RevertAll()
        {
            List<InteropDependencies.PropertiesPanel.PropertyType> propertiesToRevert =
                new List<InteropDependencies.PropertiesPanel.PropertyType>
                {
                    InteropDependencies.PropertiesPanel.PropertyType.ClickWarpSize,
                    InteropDependencies.PropertiesPanel.PropertyType.ClickWarpIntensity,
                    InteropDependencies.PropertiesPanel.PropertyType.ClickWarpDuration,
                    InteropDependencies.PropertiesPanel.PropertyType.ClickWarpShouldShowBefore
                };

            _propertiesPanel.RevertEffect(InteropDependencies.Effects.EffectType.ClickWarp,
                propertiesToRevert,
                _getPropertySetterProvider.GetRevertPropertySetter());
        }

        /// <summary>
        /// Created on first access and cached; can-execute always returns true, so the command does
        /// not consult the Is…Revertable flags.
        /// </summary>
        public ICommand RevertAllCommand => _revertAllCommand
            ?? (_revertAllCommand = new RelayCommand(RevertAll, () => true));

        /// <summary>
        /// Each single-property command reverts just its own type with the revert setter and is
        /// likewise always executable.
        /// </summary>
        public ICommand RevertSizeCommand => _revertSizeCommand
            ?? (_revertSizeCommand = new RelayCommand(() =>
                _propertiesPanel.RevertPropertyValue(InteropDependencies.PropertiesPanel.PropertyType.ClickWarpSize,
                    _getPropertySetterProvider.GetRevertPropertySetter()),
                () => true));

        public ICommand RevertIntensityCommand => _revertIntensityCommand
            ?? (_revertIntensityCommand = new RelayCommand(() =>
                _propertiesPanel.RevertPropertyValue(InteropDependencies.PropertiesPanel.PropertyType.ClickWarpIntensity,
                    _getPropertySetterProvider.GetRevertPropertySetter()),
                () => true));

        public ICommand RevertDurationCommand => _revertDurationCommand
            ?? (_revertDurationCommand = new RelayCommand(() =>
                _propertiesPanel.RevertPropertyValue(InteropDependencies.PropertiesPanel.PropertyType.ClickWarpDuration,
                    _getPropertySetterProvider.GetRevertPropertySetter()),
                () => true));

        public ICommand RevertShouldShowBeforeCommand => _revertShouldShowBeforeCommand
            ?? (_revertShouldShowBeforeCommand = new RelayCommand(() =>
                _propertiesPanel.RevertPropertyValue(InteropDependencies.PropertiesPanel.PropertyType.ClickWarpShouldShowBefore,
                    _getPropertySetterProvider.GetRevertPropertySetter()),
                () => true));

        /// <summary>
        /// Each call overwrites all four flags, so a type absent from the input clears its flag.
        /// The sequence is enumerated once per flag, and a null input throws from the first
        /// Contains call.
        /// </summary>
        public void UpdateRevertableProperties(IEnumerable<InteropDependencies.PropertiesPanel.PropertyType> revertableProperties)
        {
            IsSizeRevertable = revertableProperties.Contains(InteropDependencies.PropertiesPanel.PropertyType.ClickWarpSize);
            IsIntensityRevertable = revertableProperties.Contains(InteropDependencies.PropertiesPanel.PropertyType.ClickWarpIntensity);
            IsDurationRevertable = revertableProperties.Contains(InteropDependencies.PropertiesPanel.PropertyType.ClickWarpDuration);
            IsShouldShowBeforeRevertable = revertableProperties.Contains(InteropDependencies.PropertiesPanel.PropertyType.ClickWarpShouldShowBefore);
        }
    }
}
