/*
 * Backs the right-click warp cursor effect editor. Size, intensity and duration setters send the
 * new value unchanged to the properties panel when SetProperty reports a change. The nullable
 * timing setter maps true and false to 25 and 100 and sends nothing for null. Each write uses the
 * setter for the RightClickWarpProperty category. The Is…Revertable flags are set from outside
 * through UpdateRevertableProperties. The cached commands revert one property or, through
 * RevertAll, all four on EffectType.RingMouseDown, the same effect type the bypass view model
 * uses.
 */
using InteropDependencies.Effects;
using InteropDependencies.PropertiesPanel;
using Theming.Colors;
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
    public class RightClickWarpViewModel : ViewModelBase, IRightClickWarpViewModel
    {
        private readonly IPropertiesPanel _propertiesPanel;
        private readonly IGetPropertySetterProvider _getPropertySetterProvider;

        public IEffectModifier EffectModifier { get; }
        public ITimelineSelectionState TimelineSelectionState { get; }
        public IThemeColorPaletteFactory ThemeColorPaletteFactory { get; }
        public IColorPickerStateViewModel ColorPickerStateViewModel { get; }
        public IHistoryFreezer HistoryFreezer { get; }
        public IBypassableEffectViewModel BypassableEffectViewModel { get; }
        public IPropertiesExpander PropertiesExpander { get; }
        public IPresetableEffectViewModel PresetableEffectViewModel { get; }

        public RightClickWarpViewModel(
            IPropertiesPanel propertiesPanel,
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
            // The bypass view model targets EffectType.RingMouseDown, not RightClick, which keeps
            // it consistent with RevertAll below.
            BypassableEffectViewModel = new BypassableEffectViewModel(_propertiesPanel, EffectType.RingMouseDown);
            PropertiesExpander = new PropertiesExpander();
        }

        private double _size;
        public double Size
        {
            get { return _size; }
            set
            {
                // The panel is updated only when SetProperty reports a change. Size is passed
                // unscaled.
                if (SetProperty(ref _size, value))
                {
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.RightClickWarpSize, _size, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.RightClickWarpProperty));
                }
            }
        }
        private bool _isSizeRevertable;
        public bool IsSizeRevertable
        {
            get { return _isSizeRevertable; }
            set { SetProperty(ref _isSizeRevertable, value); }
        }

        private double _intensity;
        public double Intensity
        {
            get { return _intensity; }
            set
            {
                if (SetProperty(ref _intensity, value))
                {
                    // Intensity is passed as is; no range check is applied here.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.RightClickWarpIntensity, _intensity, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.RightClickWarpProperty));
                }
            }
        }
        private bool _isIntensityRevertable;
        public bool IsIntensityRevertable
        {
            get { return _isIntensityRevertable; }
            set { SetProperty(ref _isIntensityRevertable, value); }
        }

        private double _duration;
        public double Duration
        {
            get { return _duration; }
            set
            {
                if (SetProperty(ref _duration, value))
                {
                    // Duration is passed unscaled, under the warp category setter.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.RightClickWarpDuration, _duration, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.RightClickWarpProperty));
                }
            }
        }
        private bool _isDurationRevertable;
        public bool IsDurationRevertable
        {
            get { return _isDurationRevertable; }
            set { SetProperty(ref _isDurationRevertable, value); }
        }

        private bool? _shouldShowBefore;
        public bool? ShouldShowBefore
        {
            get { return _shouldShowBefore; }
            set
            {
                if (SetProperty(ref _shouldShowBefore, value))
                {
                    // A null value is stored and raises notification, but no panel write happens.
                    if (_shouldShowBefore.HasValue)
                    {
                        // Uses the same mapping as the right-click target timing, true to 25.0 and
                        // false to 100.0, but writes RightClickWarpTiming.
                        _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.RightClickWarpTiming, (_shouldShowBefore.Value ? 25.0 : 100.0), _getPropertySetterProvider.GetPropertySetter(PropertyCategory.RightClickWarpProperty));
                    }
                }
            }
        }
        private bool _isShouldShowBeforeRevertable;
        public bool IsShouldShowBeforeRevertable
        {
            get { return _isShouldShowBeforeRevertable; }
            set { SetProperty(ref _isShouldShowBeforeRevertable, value); }
        }

        /// <summary>
        /// Reverts the whole RingMouseDown effect over the four warp property types. There is no
        /// colour group here.
        /// </summary>
        private void RevertAll()
        {
            var allProperties = new List<PropertyType>
            {
                PropertyType.RightClickWarpSize,
                PropertyType.RightClickWarpIntensity,
                PropertyType.RightClickWarpDuration,
                PropertyType.RightClickWarpTiming
            };
            _propertiesPanel.RevertEffect(EffectType.RingMouseDown, allProperties, _getPropertySetterProvider.GetRevertPropertySetter());
        }

        private ICommand _revertAllCommand;
        /// <summary>
        /// Each command is built on first access and cached, and CanExecute is always true.
        /// </summary>
        public ICommand RevertAllCommand => _revertAllCommand ??
            (_revertAllCommand = new RelayCommand(RevertAll, () => true));

        private ICommand _revertSizeCommand;
        /// <summary>
        /// A single-property revert goes through RevertPropertyValue with the revert setter instead
        /// of the category setter used for edits.
        /// </summary>
        public ICommand RevertSizeCommand => _revertSizeCommand ??
            (_revertSizeCommand = new RelayCommand(() =>
            { _propertiesPanel.RevertPropertyValue(PropertyType.RightClickWarpSize, _getPropertySetterProvider.GetRevertPropertySetter()); }, () => true));

        private ICommand _revertIntensityCommand;
        public ICommand RevertIntensityCommand => _revertIntensityCommand ??
            (_revertIntensityCommand = new RelayCommand(() =>
            { _propertiesPanel.RevertPropertyValue(PropertyType.RightClickWarpIntensity, _getPropertySetterProvider.GetRevertPropertySetter()); }, () => true));

        private ICommand _revertDurationCommand;
        public ICommand RevertDurationCommand => _revertDurationCommand ??
            (_revertDurationCommand = new RelayCommand(() =>
            { _propertiesPanel.RevertPropertyValue(PropertyType.RightClickWarpDuration, _getPropertySetterProvider.GetRevertPropertySetter()); }, () => true));

        private ICommand _revertShouldShowBeforeCommand;
        public ICommand RevertShouldShowBeforeCommand => _revertShouldShowBeforeCommand ??
            (_revertShouldShowBeforeCommand = new RelayCommand(() =>
            { _propertiesPanel.RevertPropertyValue(PropertyType.RightClickWarpTiming, _getPropertySetterProvider.GetRevertPropertySetter()); }, () => true));

        /// <summary>
        /// Each flag mirrors whether its warp property type is in the given set. The input is
        /// enumerated once per flag and must not be null.
        /// </summary>
        public void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties)
        {
            IsSizeRevertable = revertableProperties.Contains(PropertyType.RightClickWarpSize);
            IsIntensityRevertable = revertableProperties.Contains(PropertyType.RightClickWarpIntensity);
            IsDurationRevertable = revertableProperties.Contains(PropertyType.RightClickWarpDuration);
            IsShouldShowBeforeRevertable = revertableProperties.Contains(PropertyType.RightClickWarpTiming);
        }
    }
}
