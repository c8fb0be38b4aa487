using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using InteropDependencies.Effects;
using InteropDependencies.PropertiesPanel;
using Theming.Colors;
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
    /// A view model for the left click rings effect
    /// </summary>
    public class LeftClickRingsViewModel : ViewModelBase, ILeftClickRingsViewModel
    {
        private readonly IPropertiesPanel _propertiesPanel;
        private readonly IGetPropertySetterProvider _getPropertySetterProvider;

        private System.Windows.Media.Color _color;
        private bool _isColorRevertable;
        private double _opacity;
        private bool _isOpacityRevertable;
        private double _size;
        private bool _isSizeRevertable;
        private double _width;
        private bool _isWidthRevertable;
        private double _duration;
        private bool _isDurationRevertable;
        private bool? _shouldShowBefore;
        private bool _isShouldShowBeforeRevertable;

        private ICommand _revertAllCommand;
        private ICommand _revertColorCommand;
        private ICommand _revertOpacityCommand;
        private ICommand _revertSizeCommand;
        private ICommand _revertWidthCommand;
        private ICommand _revertDurationCommand;
        private ICommand _revertShouldShowBeforeCommand;

        /// <summary>
        /// Effect modifier. Gets passed through from the main view model
        /// </summary>
        public IEffectModifier EffectModifier { get; }

        /// <summary>
        /// Timeline selection state. Gets passed through from the main view model
        /// </summary>
        public ITimelineSelectionState TimelineSelectionState { get; }

        /// <summary>
        /// Theme color palette factory. Gets passed through from the main view model
        /// </summary>
        public IThemeColorPaletteFactory ThemeColorPaletteFactory { get; }

        /// <summary>
        /// Color picker state view model. Gets passed through from the main view model
        /// </summary>
        public IColorPickerStateViewModel ColorPickerStateViewModel { get; }

        /// <summary>
        /// History freezer. Gets passed through from the main view model
        /// </summary>
        public IHistoryFreezer HistoryFreezer { get; }

        /// <summary>
        /// The bypassable effect view model
        /// </summary>
        public IBypassableEffectViewModel BypassableEffectViewModel { get; }

        /// <summary>
        /// The properties expander
        /// </summary>
        public IPropertiesExpander PropertiesExpander { get; }

        /// <summary>
        /// The presetable effect view model
        /// </summary>
        public IPresetableEffectViewModel PresetableEffectViewModel { get; }

        private bool _shouldShowColorSwatch = true;

        /// <summary>Constructor</summary>
        /// <param name="propertiesPanel">The WPFViewModel must use these methods to change properties and revert them.</param>
        /// <param name="getPropertySetterProvider">Used to get provider of the correct IPropertiesPanelSetter, since
        /// this WPFViewModel is shared amongst different types of effects</param>
        /// <param name="effectModifier">An effect modifier to expose to the view model</param>
        /// <param name="timelineSelectionState">The timeline selection state to expose to the view model</param>
        /// <param name="themeColorPaletteFactory">The theme color palette factory to expose to the view model</param>
        /// <param name="colorPickerStateViewModel">Color picker state view model to expose to the view model</param>
        /// <param name="historyFreezer">The history freezer to expose to the view model</param>
        /// <param name="presetableEffectViewModel">Data context for all of the UI controls for the Presets panel/expander</param>
        public LeftClickRingsViewModel(IPropertiesPanel propertiesPanel,
            IGetPropertySetterProvider getPropertySetterProvider,
            IEffectModifier effectModifier,
            ITimelineSelectionState timelineSelectionState,
            IThemeColorPaletteFactory themeColorPaletteFactory,
            IColorPickerStateViewModel colorPickerStateViewModel,
            IHistoryFreezer historyFreezer,
            IPresetableEffectViewModel presetableEffectViewModel)
        {
            _propertiesPanel = propertiesPanel ?? throw new System.ArgumentNullException(nameof(propertiesPanel));
            _getPropertySetterProvider = getPropertySetterProvider ?? throw new System.ArgumentNullException(nameof(getPropertySetterProvider));
            EffectModifier = effectModifier ?? throw new System.ArgumentNullException(nameof(effectModifier));
            TimelineSelectionState = timelineSelectionState ?? throw new System.ArgumentNullException(nameof(timelineSelectionState));
            ThemeColorPaletteFactory = themeColorPaletteFactory ?? throw new System.ArgumentNullException(nameof(themeColorPaletteFactory));
            ColorPickerStateViewModel = colorPickerStateViewModel ?? throw new System.ArgumentNullException(nameof(colorPickerStateViewModel));
            HistoryFreezer = historyFreezer ?? throw new System.ArgumentNullException(nameof(historyFreezer));
            PresetableEffectViewModel = presetableEffectViewModel ?? throw new System.ArgumentNullException(nameof(presetableEffectViewModel));

            // The bypass view model is created here, not injected, and is tied to the left click
            // rings effect type.
            BypassableEffectViewModel =
                new BypassableEffectViewModel(_propertiesPanel, InteropDependencies.Effects.EffectType.LeftClickRings);
            PropertiesExpander = new PropertiesExpander();
        }

        /// <summary>
        /// Color of the ripples drawn
        /// </summary>
        public System.Windows.Media.Color Color
        {
            get => _color;
            set
            {
                // SetProperty returns false when the value is unchanged, so setting the same color
                // again sends nothing to the editor.
                if (SetProperty(ref _color, value))
                {
                    // Each channel is scaled from 0..255 to 0..1, so a byte of 255 is sent as 1.0.
                    // The alpha channel is not sent.
                    var properties = new Dictionary<PropertyType, double>
                    {
                        {PropertyType.InputRedAmount, value.R / 255.0 },
                        {PropertyType.InputGreenAmount, value.G / 255.0 },
                        {PropertyType.InputBlueAmount, value.B / 255.0 },
                    };
                    // All three channels go in one call so the editor gets the whole color at once
                    // rather than three separate partial changes.
                    _propertiesPanel.ChangeEffectDoublePropertyValues(properties,
                        _getPropertySetterProvider.GetPropertySetter(PropertyCategory.LeftClickRings));
                }
            }
        }

        /// <summary>
        /// Whether the color swatch should be shown
        /// ShouldShowColorSwatch requires a different expression because if it is true or there are multiple
        /// different values among the selected effects, the color swatch should be hidden and the Color Picker
        /// displayed. If all of the selected effects have the same value, the Color Swatch should displayed
        /// and the Color Picker hidden.
        /// </summary>
        public bool ShouldShowColorSwatch
        {
            get => _shouldShowColorSwatch;
            set => SetProperty(ref _shouldShowColorSwatch, value);
        }

        /// <summary>
        /// Whether the color property is revertable
        /// </summary>
        public bool IsColorRevertable
        {
            get => _isColorRevertable;
            set => SetProperty(ref _isColorRevertable, value);
        }

        /// <summary>
        /// Opacity of the ripples
        /// </summary>
        public double Opacity
        {
            get => _opacity;
            set
            {
                if (SetProperty(ref _opacity, value))
                {
                    // Opacity is from 0..1, not 0..100, so divide by 100
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.InputOpacity, _opacity / 100.0,
                        _getPropertySetterProvider.GetPropertySetter(PropertyCategory.LeftClickRings));
                }
            }
        }

        /// <summary>
        /// Whether the opacity property is revertable
        /// </summary>
        public bool IsOpacityRevertable
        {
            get => _isOpacityRevertable;
            set => SetProperty(ref _isOpacityRevertable, value);
        }

        /// <summary>
        /// Initial size of the ripples
        /// </summary>
        public double Size
        {
            get => _size;
            set
            {
                if (SetProperty(ref _size, value))
                {
                    // Size is sent unscaled as InputSize.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.InputSize, _size,
                        _getPropertySetterProvider.GetPropertySetter(PropertyCategory.LeftClickRings));
                }

            }
        }

        /// <summary>
        /// Whether the size property is revertable
        /// </summary>
        public bool IsSizeRevertable
        {
            get => _isSizeRevertable;
            set => SetProperty(ref _isSizeRevertable, value);
        }

        /// <summary>
        /// Thickness of the rings in the ripple
        /// </summary>
        public double Width
        {
            get => _width;
            set
            {
                if (SetProperty(ref _width, value))
                {
                    // Width is stored under InputHCOverlap, and that same type is used by
                    // RevertWidthCommand, RevertAll and UpdateRevertableProperties. All four
                    // places must stay in step.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.InputHCOverlap, _width,
                        _getPropertySetterProvider.GetPropertySetter(PropertyCategory.LeftClickRings));
                }
            }
        }

        /// <summary>
        /// Whether the width property is revertable
        /// </summary>
        public bool IsWidthRevertable
        {
            get => _isWidthRevertable;
            set => SetProperty(ref _isWidthRevertable, value);
        }

        /// <summary>
        /// How long the ripple lasts, in seconds
        /// </summary>
        public double Duration
        {
            get => _duration;
            set
            {
                if (SetProperty(ref _duration, value))
                {
                    // Duration is stored under AudioMuted, and that same type is used by its
                    // revert command, RevertAll and UpdateRevertableProperties. All four places
                    // must stay in step.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.AudioMuted, _duration,
                        _getPropertySetterProvider.GetPropertySetter(PropertyCategory.LeftClickRings));
                }
            }
        }

        /// <summary>
        /// Whether the duration property is revertable
        /// </summary>
        public bool IsDurationRevertable
        {
            get => _isDurationRevertable;
            set => SetProperty(ref _isDurationRevertable, value);
        }

        /// <summary>
        /// Whether the before rings should be drawn
        /// </summary>
        public bool? ShouldShowBefore
        {
            get => _shouldShowBefore;
            set
            {
                // A null value, such as a mixed state across several selected effects, is stored
                // but never sent. Only true or false reach the editor.
                if (SetProperty(ref _shouldShowBefore, value) && _shouldShowBefore.HasValue)
                {
                    // The flag is sent as a percentage: true is sent as 25 and false as 100.
                    // Nothing converts a stored percentage back into this flag.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.OverallEffectPercent, _shouldShowBefore.Value ? 25 : 100,
                        _getPropertySetterProvider.GetPropertySetter(PropertyCategory.LeftClickRings));
                }
            }
        }

        /// <summary>
        /// Whether the should show before property is revertable
        /// </summary>
        public bool IsShouldShowBeforeRevertable
        {
            get => _isShouldShowBeforeRevertable;
            set => SetProperty(ref _isShouldShowBeforeRevertable, value);
        }

        /// <summary>
        /// Gets the properties that represent left click highlights color
        /// </summary>
        /// <returns>The properties that represent left click highlights color</returns>
        private IEnumerable<PropertyType> ColorProperties()
        {
            // A new list is built on each call. Both the revert commands and
            // UpdateRevertableProperties depend on this exact set of three input color amounts.
            return new List<PropertyType>()
            {
                PropertyType.InputRedAmount, PropertyType.InputGreenAmount,
                PropertyType.InputBlueAmount
            };
        }
        #region Revert

        private void RevertAll()
        {
            // This list must name the same property types that the individual setters write, or
            // Revert All will leave some of them unchanged.
            var propertyTypes = new List<PropertyType>
            {
                PropertyType.InputOpacity, PropertyType.InputSize, PropertyType.InputHCOverlap,
                PropertyType.AudioMuted, PropertyType.OverallEffectPercent,
            }.Concat(ColorProperties());
            // The revert goes through the revert setter from the provider, not the category setter
            // used for edits.
            _propertiesPanel.RevertEffect(InteropDependencies.Effects.EffectType.LeftClickRings, propertyTypes, _getPropertySetterProvider.GetRevertPropertySetter());
        }

        /// <summary>
        /// Command with the logic to revert all the left click highlights properties
        /// </summary>
        public ICommand RevertAllCommand => _revertAllCommand ??
                                            (_revertAllCommand = new RelayCommand(RevertAll, () => true));

        /// <summary>
        /// Command with the logic to revert the color property
        /// </summary>
        public ICommand RevertColorCommand => _revertColorCommand ??
                                              (_revertColorCommand =
                                                  new RelayCommand(() =>
                                                  {
                                                      _propertiesPanel.RevertPropertyValues(ColorProperties(),
                                                          _getPropertySetterProvider.GetRevertPropertySetter());
                                                  }, () => true));

        /// <summary>
        /// Command with the logic to revert the opacity property
        /// </summary>
        public ICommand RevertOpacityCommand => _revertOpacityCommand ??
                                                (_revertOpacityCommand = new RelayCommand(() => _propertiesPanel.RevertPropertyValue(PropertyType.InputOpacity, _getPropertySetterProvider.GetRevertPropertySetter()), () => true));

        /// <summary>
        /// Command with the logic to revert the size property
        /// </summary>
        public ICommand RevertSizeCommand => _revertSizeCommand ??
                                                   (_revertSizeCommand = new RelayCommand(() => _propertiesPanel.RevertPropertyValue(PropertyType.InputSize, _getPropertySetterProvider.GetRevertPropertySetter()), () => true));

        /// <summary>
        /// Command with the logic to revert the width property
        /// </summary>
        public ICommand RevertWidthCommand => _revertWidthCommand ??
                                              (_revertWidthCommand = new RelayCommand(() => _propertiesPanel.RevertPropertyValue(PropertyType.InputHCOverlap, _getPropertySetterProvider.GetRevertPropertySetter()), () => true));

        /// <summary>
        /// Command with the logic to revert the duration property
        /// </summary>
        public ICommand RevertDurationCommand => _revertDurationCommand ??
                                             (_revertDurationCommand = new RelayCommand(() => _propertiesPanel.RevertPropertyValue(PropertyType.AudioMuted, _getPropertySetterProvider.GetRevertPropertySetter()), () => true));

        /// <summary>
        /// Command with the logic to revert the should show before property
        /// </summary>
        public ICommand RevertShouldShowBeforeCommand => _revertShouldShowBeforeCommand ??
                                              (_revertShouldShowBeforeCommand = new RelayCommand(() => _propertiesPanel.RevertPropertyValue(PropertyType.OverallEffectPercent, _getPropertySetterProvider.GetRevertPropertySetter()), () => true));
        #endregion

        /// <summary>
        /// Updates the view model with any new revertable properties
        /// </summary>
        /// <param name="revertableProperties">The revertable properties</param>
        public void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties)
        {
            // Color counts as revertable when any one of the three color amounts is listed. The
            // list is enumerated once per check.
            IsColorRevertable = revertableProperties.Intersect(ColorProperties()).Any();
            IsOpacityRevertable = revertableProperties.Contains(PropertyType.InputOpacity);
            IsDurationRevertable = revertableProperties.Contains(PropertyType.AudioMuted);
            IsWidthRevertable = revertableProperties.Contains(PropertyType.InputHCOverlap);
            IsSizeRevertable = revertableProperties.Contains(PropertyType.InputSize);
            // The show-before flag is revertable whenever OverallEffectPercent is listed, whatever
            // percentage it holds.
            IsShouldShowBeforeRevertable = revertableProperties.Contains(PropertyType.OverallEffectPercent);

        }
    }
}
