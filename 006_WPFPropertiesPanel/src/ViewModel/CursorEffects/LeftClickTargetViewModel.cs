/*
 * Exposes the click-to-circle effect's settings (colour, opacity, size, rings, duration and a
 * show-before flag) as bindable properties and passes each change on to the properties panel. Each
 * value setter stores the new value through SetProperty and, only when that returns true, converts
 * it and sends it with the setter the provider gives for the LeftClickEffect category. Changes
 * flow the other way through the revert commands: they ask the panel to revert one property, the
 * three colour channels, or the whole ClickToCircle effect, always with the provider's revert
 * setter. UpdateRevertableProperties takes the set of property types that can currently be
 * reverted and recomputes every Is…Revertable flag from it.
 */
namespace WPFPropertiesPanel.ViewModel.CursorEffects
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Input;
    using System.Windows.Media;

    using WPFCommonFiles.Interfaces;
    using WPFCommonFiles.ViewModel;

    using WPFPropertiesPanel.Effects;
    using WPFPropertiesPanel.Presets;
    using WPFCommonViewModel.Command;
    using Theming.Colors;

    public class LeftClickTargetViewModel : WPFCommonViewModel.ViewModel.ViewModelBase, ILeftClickTargetViewModel
    {
        /// <summary>
        /// The panel receives every value change and every revert request; the provider supplies
        /// the setter passed with each call: the LeftClickEffect category setter for edits, the
        /// revert setter for reverts.
        /// </summary>
        private readonly IPropertiesPanel _propertiesPanel;
        private readonly IGetPropertySetterProvider _getPropertySetterProvider;

        /// <summary>
        /// Each backing value is paired with an Is…Revertable flag that UpdateRevertableProperties
        /// recomputes; the flags are only stored and raised, never sent to the panel.
        /// </summary>
        private Color _color;
        private bool _isColorRevertable;

        private double _opacity;
        private bool _isOpacityRevertable;

        private double _size;
        private bool _isSizeRevertable;

        private int _rings;
        private bool _isRingsRevertable;

        private double _duration;
        private bool _isDurationRevertable;

        /// <summary>
        /// Nullable so the property can hold no value; a null assignment is stored but nothing is
        /// sent to the panel.
        /// </summary>
        private bool? _shouldShowBefore;
        private bool _isShouldShowBeforeRevertable;

        /// <summary>
        /// Command fields start null and are filled on the first read of the matching property, so
        /// each command object is created once and then reused.
        /// </summary>
        private ICommand _revertAllCommand;

        private ICommand _revertColorCommand;
        private ICommand _revertOpacityCommand;
        private ICommand _revertSizeCommand;
        private ICommand _revertRingsCommand;
        private ICommand _revertDurationCommand;
        private ICommand _revertShouldShowBeforeCommand;

        /// <summary>
        /// Starts true and is only stored for binding; its setter never calls the panel.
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

        public LeftClickTargetViewModel(IPropertiesPanel propertiesPanel,
            IGetPropertySetterProvider getPropertySetterProvider,
            IEffectModifier effectModifier,
            ITimelineSelectionState timelineSelectionState,
            IThemeColorPaletteFactory themeColorPaletteFactory,
            IColorPickerStateViewModel colorPickerStateViewModel,
            IHistoryFreezer historyFreezer,
            IPresetableEffectViewModel presetableEffectViewModel)
        {
            // Every dependency is required: a null argument throws ArgumentNullException before
            // any member is assigned further down.
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _getPropertySetterProvider = getPropertySetterProvider ?? throw new ArgumentNullException(nameof(getPropertySetterProvider));

            EffectModifier = effectModifier ?? throw new ArgumentNullException(nameof(effectModifier));
            TimelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
            ThemeColorPaletteFactory = themeColorPaletteFactory ?? throw new ArgumentNullException(nameof(themeColorPaletteFactory));
            ColorPickerStateViewModel = colorPickerStateViewModel ?? throw new ArgumentNullException(nameof(colorPickerStateViewModel));
            HistoryFreezer = historyFreezer ?? throw new ArgumentNullException(nameof(historyFreezer));
            PresetableEffectViewModel = presetableEffectViewModel ??
                throw new ArgumentNullException(nameof(presetableEffectViewModel));

            // These two are built here rather than injected; the bypass view model is tied to the
            // ClickToCircle effect type and shares the same panel.
            BypassableEffectViewModel = new BypassableEffectViewModel(_propertiesPanel, InteropDependencies.Effects.EffectType.ClickToCircle);
            PropertiesExpander = new PropertiesExpander();
        }

        #region User Input and UI Properties
        public Color Color
        {
            get
            {
                return _color;
            }
            set
            {
                // Work happens only when SetProperty returns true, so assigning the same colour
                // again sends nothing to the panel.
                if (SetProperty(ref _color, value))
                {
                    // Each channel is scaled from the 0–255 byte range to 0–1, e.g. R = 255 gives
                    // 1.0 and R = 51 gives 0.2; the alpha channel is not sent.
                    Dictionary<InteropDependencies.PropertiesPanel.PropertyType, double> properties = 
                        new Dictionary<InteropDependencies.PropertiesPanel.PropertyType, double>
                        {
                            {InteropDependencies.PropertiesPanel.PropertyType.ClickToCircleRed, value.R / 255.0},
                            {InteropDependencies.PropertiesPanel.PropertyType.ClickToCircleGreen, value.G / 255.0},
                            {InteropDependencies.PropertiesPanel.PropertyType.ClickToCircleBlue, value.B / 255.0}
                        };

                    // All three channels go out in a single call rather than three separate ones.
                    _propertiesPanel.ChangeEffectDoublePropertyValues(properties,
                        _getPropertySetterProvider.GetPropertySetter(WPFCommonFiles.DataTypes.PropertyCategory.LeftClickEffect));
                }
            }
        }

        public bool ShouldShowColorSwatch
        {
            get
            {
                return _shouldShowColorSwatch;
            }
            set
            {
                SetProperty(ref _shouldShowColorSwatch, value);
            }
        }

        public bool IsColorRevertable
        {
            get { return _isColorRevertable; }
            set { SetProperty(ref _isColorRevertable, value); }
        }

        public double Opacity
        {
            get { return _opacity; }
            set 
            {
                // Opacity is held here as a percentage and sent divided by 100, so 40 in the view
                // model reaches the panel as 0.4.
                if (SetProperty(ref _opacity, value))
                {
                    _propertiesPanel.ChangeEffectDoublePropertyValue(InteropDependencies.PropertiesPanel.PropertyType.ClickToCircleOpacity,
                        _opacity / 100,
                        _getPropertySetterProvider.GetPropertySetter(WPFCommonFiles.DataTypes.PropertyCategory.LeftClickEffect));
                }
            }
        }
        public bool IsOpacityRevertable
        {
            get { return _isOpacityRevertable; }
            set { SetProperty(ref _isOpacityRevertable, value); }
        }

        public double Size
        {
            get { return _size; }
            set
            {
                if (SetProperty(ref _size, value))
                {
                    // Size, like rings and duration below, is sent unscaled.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(InteropDependencies.PropertiesPanel.PropertyType.ClickToCircleSize,
                        _size,
                        _getPropertySetterProvider.GetPropertySetter(WPFCommonFiles.DataTypes.PropertyCategory.LeftClickEffect));
                }
            }
        }
        public bool IsSizeRevertable
        {
            get { return _isSizeRevertable; }
            set { SetProperty(ref _isSizeRevertable, value); }
        }

        public int Rings
        {
            get { return _rings; }
            set
            {
                if (SetProperty(ref _rings, value))
                {
                    // The integer ring count is widened to double because the panel call takes
                    // double values, e.g. 3 is sent as 3.0.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(InteropDependencies.PropertiesPanel.PropertyType.ClickToCircleRings,
                        _rings,
                        _getPropertySetterProvider.GetPropertySetter(WPFCommonFiles.DataTypes.PropertyCategory.LeftClickEffect));
                }
            }
        }
        public bool IsRingsRevertable
        {
            get { return _isRingsRevertable; }
            set { SetProperty(ref _isRingsRevertable, value); }
        }

        public double Duration
        {
            get { return _duration; }
            set
            {
                if (SetProperty(ref _duration, value))
                {
                    _propertiesPanel.ChangeEffectDoublePropertyValue(InteropDependencies.PropertiesPanel.PropertyType.ClickToCircleDuration,
                        _duration,
                        _getPropertySetterProvider.GetPropertySetter(WPFCommonFiles.DataTypes.PropertyCategory.LeftClickEffect));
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
                // The flag is translated to a number before sending: true sends 25, false sends
                // 100; null passes SetProperty but is filtered out by HasValue, so the panel keeps
                // its previous value.
                if (SetProperty(ref _shouldShowBefore, value) && _shouldShowBefore.HasValue)
                {
                    _propertiesPanel.ChangeEffectDoublePropertyValue(InteropDependencies.PropertiesPanel.PropertyType.ClickToCircleShouldShowBefore,
                        _shouldShowBefore.Value ?
                        25 :
                        100,
                        _getPropertySetterProvider.GetPropertySetter(WPFCommonFiles.DataTypes.PropertyCategory.LeftClickEffect));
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
        /// Builds a new list of the three colour channel types on each call; the revert-colour
        /// command, RevertAll and UpdateRevertableProperties all use it.
        /// </summary>
        private IEnumerable<InteropDependencies.PropertiesPanel.PropertyType> ColorProperties()
        {
            return new List<InteropDependencies.PropertiesPanel.PropertyType>
            {
                InteropDependencies.PropertiesPanel.PropertyType.ClickToCircleRed,
                InteropDependencies.PropertiesPanel.PropertyType.ClickToCircleGreen,
                InteropDependencies.PropertiesPanel.PropertyType.ClickToCircleBlue
            };
        }

        private void RevertAll()
        {
            // Five scalar property types are concatenated with the three colour channels, so eight
            // property types are reverted in total.
            IEnumerable<InteropDependencies.PropertiesPanel.PropertyType> propertiesToRevert =
                new List<InteropDependencies.PropertiesPanel.PropertyType>
                {
                    InteropDependencies.PropertiesPanel.PropertyType.ClickToCircleOpacity,
                    InteropDependencies.PropertiesPanel.PropertyType.ClickToCircleSize,
                    InteropDependencies.PropertiesPanel.PropertyType.ClickToCircleRings,
                    InteropDependencies.PropertiesPanel.PropertyType.ClickToCircleDuration,
                    InteropDependencies.PropertiesPanel.PropertyType.ClickToCircleShouldShowBefore
                }.Concat(ColorProperties());

            // Reverts through the effect-level call for ClickToCircle rather than property by
            // property.
            _propertiesPanel.RevertEffect(InteropDependencies.Effects.EffectType.ClickToCircle,
                propertiesToRevert,
                _getPropertySetterProvider.GetRevertPropertySetter());
        }

        /// <summary>
        /// Lazily created on first access and cached; the can-execute delegate always returns true,
        /// so availability is not tied to the Is…Revertable flags.
        /// </summary>
        public ICommand RevertAllCommand => _revertAllCommand
            ?? (_revertAllCommand = new RelayCommand(RevertAll, () => true));

        /// <summary>
        /// Colour is reverted as one group of three channel properties, matching how the Color
        /// setter sends them.
        /// </summary>
        public ICommand RevertColorCommand => _revertColorCommand
            ?? (_revertColorCommand = new RelayCommand(() =>
                _propertiesPanel.RevertPropertyValues(ColorProperties(), _getPropertySetterProvider.GetRevertPropertySetter()),
                () => true));

        /// <summary>
        /// The single-property revert commands below follow the same pattern: one property type and
        /// the revert setter, always executable.
        /// </summary>
        public ICommand RevertOpacityCommand => _revertOpacityCommand
            ?? (_revertOpacityCommand = new RelayCommand(() =>
                _propertiesPanel.RevertPropertyValue(InteropDependencies.PropertiesPanel.PropertyType.ClickToCircleOpacity,
                    _getPropertySetterProvider.GetRevertPropertySetter()),
                () => true));

        public ICommand RevertSizeCommand => _revertSizeCommand
            ?? (_revertSizeCommand = new RelayCommand(() =>
                _propertiesPanel.RevertPropertyValue(InteropDependencies.PropertiesPanel.PropertyType.ClickToCircleSize,
                    _getPropertySetterProvider.GetRevertPropertySetter()),
                () => true));

        public ICommand RevertRingsCommand => _revertRingsCommand
            ?? (_revertRingsCommand = new RelayCommand(() =>
                    _propertiesPanel.RevertPropertyValue(InteropDependencies.PropertiesPanel.PropertyType.ClickToCircleRings,
                        _getPropertySetterProvider.GetRevertPropertySetter()),
                () => true));

        public ICommand RevertDurationCommand => _revertDurationCommand
            ?? (_revertDurationCommand = new RelayCommand(() =>
                _propertiesPanel.RevertPropertyValue(InteropDependencies.PropertiesPanel.PropertyType.ClickToCircleDuration,
                    _getPropertySetterProvider.GetRevertPropertySetter()),
                () => true));

        public ICommand RevertShouldShowBeforeCommand => _revertShouldShowBeforeCommand
            ?? (_revertShouldShowBeforeCommand = new RelayCommand(() =>
                _propertiesPanel.RevertPropertyValue(InteropDependencies.PropertiesPanel.PropertyType.ClickToCircleShouldShowBefore,
                    _getPropertySetterProvider.GetRevertPropertySetter()),
                () => true));

        /// <summary>
        /// Each call overwrites every flag, so a property missing from the input becomes
        /// non-revertable. The input is enumerated once per flag, and a null input throws from the
        /// first LINQ call.
        /// </summary>
        public void UpdateRevertableProperties(IEnumerable<InteropDependencies.PropertiesPanel.PropertyType> revertableProperties)
        {
            // Colour is revertable if any one channel is listed, e.g. a set holding only
            // ClickToCircleBlue makes IsColorRevertable true.
            IsColorRevertable = ColorProperties().Intersect(revertableProperties).Any();
            IsOpacityRevertable = revertableProperties.Contains(InteropDependencies.PropertiesPanel.PropertyType.ClickToCircleOpacity);
            IsDurationRevertable = revertableProperties.Contains(InteropDependencies.PropertiesPanel.PropertyType.ClickToCircleDuration);
            IsRingsRevertable = revertableProperties.Contains(InteropDependencies.PropertiesPanel.PropertyType.ClickToCircleRings);
            IsSizeRevertable = revertableProperties.Contains(InteropDependencies.PropertiesPanel.PropertyType.ClickToCircleSize);
            IsShouldShowBeforeRevertable = revertableProperties.Contains(InteropDependencies.PropertiesPanel.PropertyType.ClickToCircleShouldShowBefore);
        }
    }
}
