/*
 * Backs the right-click cursor effect editor. Each editable setter stores its value and, only when
 * SetProperty reports a change, sends it to the properties panel as a double under a RightClick
 * property type. The setter for that call comes from the provider for the RightClickProperty
 * category. Some values are converted first: colour channels go from 0–255 to 0–1, opacity from
 * percent to fraction, and timing from a bool to 25 or 100. The Is…Revertable flags are set from
 * outside through UpdateRevertableProperties. The cached revert commands revert a single property,
 * the three colour channels together, or the whole effect.
 */
using InteropDependencies.Effects;
using InteropDependencies.PropertiesPanel;
using Theming.Colors;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.Windows.Media;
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
    public class RightClickTargetViewModel : ViewModelBase, IRightClickTargetViewModel
    {
        private readonly IPropertiesPanel _propertiesPanel;
        private readonly IGetPropertySetterProvider _getPropertySetterProvider;
        /// <summary>
        /// Starts true. It only affects the view and is never sent to the properties panel.
        /// </summary>
        private bool _shouldShowColorSwatch = true;

        public IEffectModifier EffectModifier { get; }
        public ITimelineSelectionState TimelineSelectionState { get; }
        public IThemeColorPaletteFactory ThemeColorPaletteFactory { get; }
        public IColorPickerStateViewModel ColorPickerStateViewModel { get; }
        public IHistoryFreezer HistoryFreezer { get; }
        public IBypassableEffectViewModel BypassableEffectViewModel { get; }
        public IPropertiesExpander PropertiesExpander { get; }
        public IPresetableEffectViewModel PresetableEffectViewModel { get; }

        public RightClickTargetViewModel(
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
            // The bypass view model targets EffectType.RightClick, the same effect type that
            // RevertAll reverts.
            BypassableEffectViewModel = new BypassableEffectViewModel(_propertiesPanel, EffectType.RightClick);
            PropertiesExpander = new PropertiesExpander();
        }

        private Color _color;
        public Color Color
        {
            get { return _color; }
            set
            {
                // The panel is updated only when SetProperty reports a change, so assigning the
                // current colour again sends nothing.
                if (SetProperty(ref _color, value))
                {
                    // Scales each byte channel to 0–1: R=255 gives 1.0, R=128 gives about 0.502,
                    // R=0 gives 0.0. The alpha channel is not sent.
                    double r = value.R / 255.0;
                    double g = value.G / 255.0;
                    double b = value.B / 255.0;

                    var dict = new Dictionary<PropertyType, double>()
                    {
                        { PropertyType.RightClickColorR, r },
                        { PropertyType.RightClickColorG, g },
                        { PropertyType.RightClickColorB, b },
                    };

                    // All three channels go to the panel in one call, so one colour edit reaches
                    // it as a single change set rather than three separate ones.
                    _propertiesPanel.ChangeEffectDoublePropertyValues(dict, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.RightClickProperty));
                }
            }
        }
        public bool ShouldShowColorSwatch
        {
            get { return _shouldShowColorSwatch; }
            set { SetProperty(ref _shouldShowColorSwatch, value); }
        }
        private bool _isColorRevertable;
        public bool IsColorRevertable
        {
            get { return _isColorRevertable; }
            set { SetProperty(ref _isColorRevertable, value); }
        }

        private double _opacity;
        public double Opacity
        {
            get { return _opacity; }
            set
            {
                if (SetProperty(ref _opacity, value))
                {
                    // The view works in percent and the panel receives a fraction, e.g. 75 becomes
                    // 0.75.
                    double normalizedValue = _opacity / 100.0;
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.RightClickOpacity, normalizedValue, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.RightClickProperty));
                }
            }
        }
        private bool _isOpacityRevertable;
        public bool IsOpacityRevertable
        {
            get { return _isOpacityRevertable; }
            set { SetProperty(ref _isOpacityRevertable, value); }
        }

        private double _size;
        public double Size
        {
            get { return _size; }
            set
            {
                if (SetProperty(ref _size, value))
                {
                    // Size is sent without any scaling.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.RightClickSize, _size, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.RightClickProperty));
                }
            }
        }
        private bool _isSizeRevertable;
        public bool IsSizeRevertable
        {
            get { return _isSizeRevertable; }
            set { SetProperty(ref _isSizeRevertable, value); }
        }

        private int _rings;
        public int Rings
        {
            get { return _rings; }
            set
            {
                if (SetProperty(ref _rings, value))
                {
                    // The integer ring count is widened to double, since the panel call takes
                    // doubles.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.RightClickRings, _rings, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.RightClickProperty));
                }
            }
        }
        private bool _isRingsRevertable;
        public bool IsRingsRevertable
        {
            get { return _isRingsRevertable; }
            set { SetProperty(ref _isRingsRevertable, value); }
        }

        private double _duration;
        public double Duration
        {
            get { return _duration; }
            set
            {
                if (SetProperty(ref _duration, value))
                {
                    // Duration is sent without any scaling.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.RightClickDuration, _duration, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.RightClickProperty));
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
                    // A null value is stored and notified, but nothing is sent to the panel.
                    if (_shouldShowBefore.HasValue)
                    {
                        // Timing maps true to 25.0 and false to 100.0.
                        _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.RightClickEffectTiming, (_shouldShowBefore.Value ? 25.0 : 100.0), _getPropertySetterProvider.GetPropertySetter(PropertyCategory.RightClickProperty));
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
        /// Returns a new list on each call. It is shared by the colour revert command, RevertAll
        /// and the colour revertable check, so those three always agree on which types form the
        /// colour.
        /// </summary>
        private IEnumerable<PropertyType> ColorProperties()
        {
            return new List<PropertyType>
            {
                PropertyType.RightClickColorR,
                PropertyType.RightClickColorG,
                PropertyType.RightClickColorB,
            };
        }

        /// <summary>
        /// Reverts the whole RightClick effect across eight property types: opacity, size, rings,
        /// duration, timing and the three colour channels.
        /// </summary>
        private void RevertAll()
        {
            var allProperties = new List<PropertyType>
            {
                PropertyType.RightClickOpacity,
                PropertyType.RightClickSize,
                PropertyType.RightClickRings,
                PropertyType.RightClickDuration,
                PropertyType.RightClickEffectTiming
            }.Concat(ColorProperties());
            _propertiesPanel.RevertEffect(EffectType.RightClick, allProperties, _getPropertySetterProvider.GetRevertPropertySetter());
        }

        private ICommand _revertAllCommand;
        /// <summary>
        /// Each command is created on first access and then reused, and CanExecute is always true,
        /// so button enablement does not depend on these commands.
        /// </summary>
        public ICommand RevertAllCommand => _revertAllCommand ??
            (_revertAllCommand = new RelayCommand(RevertAll, () => true));

        private ICommand _revertColorCommand;
        /// <summary>
        /// Reverts R, G and B in one call, matching how the Color setter writes them together.
        /// </summary>
        public ICommand RevertColorCommand => _revertColorCommand ??
            (_revertColorCommand = new RelayCommand(() =>
            { _propertiesPanel.RevertPropertyValues(ColorProperties(), _getPropertySetterProvider.GetRevertPropertySetter()); }, () => true));

        private ICommand _revertOpacityCommand;
        public ICommand RevertOpacityCommand => _revertOpacityCommand ??
            (_revertOpacityCommand = new RelayCommand(() =>
            { _propertiesPanel.RevertPropertyValue(PropertyType.RightClickOpacity, _getPropertySetterProvider.GetRevertPropertySetter()); }, () => true));

        private ICommand _revertSizeCommand;
        public ICommand RevertSizeCommand => _revertSizeCommand ??
            (_revertSizeCommand = new RelayCommand(() =>
            { _propertiesPanel.RevertPropertyValue(PropertyType.RightClickSize, _getPropertySetterProvider.GetRevertPropertySetter()); }, () => true));

        private ICommand _revertRingsCommand;
        public ICommand RevertRingsCommand => _revertRingsCommand ??
            (_revertRingsCommand = new RelayCommand(() =>
            { _propertiesPanel.RevertPropertyValue(PropertyType.RightClickRings, _getPropertySetterProvider.GetRevertPropertySetter()); }, () => true));

        private ICommand _revertDurationCommand;
        public ICommand RevertDurationCommand => _revertDurationCommand ??
            (_revertDurationCommand = new RelayCommand(() =>
            { _propertiesPanel.RevertPropertyValue(PropertyType.RightClickDuration, _getPropertySetterProvider.GetRevertPropertySetter()); }, () => true));

        private ICommand _revertShouldShowBeforeCommand;
        public ICommand RevertShouldShowBeforeCommand => _revertShouldShowBeforeCommand ??
            (_revertShouldShowBeforeCommand = new RelayCommand(() =>
            { _propertiesPanel.RevertPropertyValue(PropertyType.RightClickEffectTiming, _getPropertySetterProvider.GetRevertPropertySetter()); }, () => true));

        /// <summary>
        /// Each flag mirrors whether its property type is in the given set. The colour flag is true
        /// when any one of the three channels is revertable. The argument is enumerated several
        /// times and must not be null.
        /// </summary>
        public void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties)
        {
            IsColorRevertable = ColorProperties().Intersect(revertableProperties).Any();
            IsOpacityRevertable = revertableProperties.Contains(PropertyType.RightClickOpacity);
            IsDurationRevertable = revertableProperties.Contains(PropertyType.RightClickDuration);
            IsRingsRevertable = revertableProperties.Contains(PropertyType.RightClickRings);
            IsSizeRevertable = revertableProperties.Contains(PropertyType.RightClickSize);
            IsShouldShowBeforeRevertable = revertableProperties.Contains(PropertyType.RightClickEffectTiming);
        }
    }
}
