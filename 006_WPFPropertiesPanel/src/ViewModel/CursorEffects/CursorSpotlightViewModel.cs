using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using InteropDependencies.Effects;
using InteropDependencies.PropertiesPanel;
using Theming.Colors;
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
    /// A view model for the cursor spotlight effect
    /// </summary>
    public class CursorSpotlightViewModel: ViewModelBase, ICursorSpotlightViewModel
    {
        private readonly IPropertiesPanel _propertiesPanel;
        private readonly IGetPropertySetterProvider _getPropertySetterProvider;

        private System.Windows.Media.Color _color;
        private bool _isColorRevertable;
        private double _size;
        private bool _isSizeRevertable;
        private double _softness;
        private bool _isSoftnessRevertable;
        private double _saturation;
        private bool _isSaturationRevertable;
        private double _opacity;
        private bool _isOpacityRevertable;
        private double _blur;
        private bool _isBlurRevertable;
        private double _easeIn;
        private double _easeOut;

        private ICommand _revertAllCommand;
        private ICommand _revertColorCommand;
        private ICommand _revertSizeCommand;
        private ICommand _revertSoftnessCommand;
        private ICommand _revertSaturationCommand;
        private ICommand _revertOpacityCommand;
        private ICommand _revertBlurCommand;
        private ICommand _revertEaseInCommand;
        private ICommand _revertEaseOutCommand;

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
        public CursorSpotlightViewModel(IPropertiesPanel propertiesPanel, IGetPropertySetterProvider getPropertySetterProvider,
            IEffectModifier effectModifier, ITimelineSelectionState timelineSelectionState, IThemeColorPaletteFactory themeColorPaletteFactory,
            IColorPickerStateViewModel colorPickerStateViewModel, IHistoryFreezer historyFreezer,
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
            
            // The bypass view model is created here, not injected, and is tied to the cursor
            // spotlight effect type.
            BypassableEffectViewModel = new BypassableEffectViewModel(_propertiesPanel, EffectType.CursorSpotlight);
            PropertiesExpander = new PropertiesExpander();
        }

        /// <summary>
        /// Color of the cursor spotlight
        /// </summary>
        public System.Windows.Media.Color Color
        {
            get => _color;
            set
            {
                // SetProperty returns false when the value is unchanged, so setting the same color
                // again sends nothing to the editor. This also keeps a refresh from the editor
                // from echoing back as a new change.
                if (SetProperty(ref _color, value))
                {
                    // Each channel is scaled from 0..255 to 0..1 before it goes to the editor, so
                    // a byte of 128 is sent as about 0.502. Only R, G and B are sent, so the alpha
                    // of the picked color is never passed on.
                    var properties = new Dictionary<PropertyType, double>
                    {
                        {PropertyType.ColorR, value.R / 255.0 },
                        {PropertyType.ColorG, value.G / 255.0 },
                        {PropertyType.ColorB, value.B / 255.0 },
                    };
                    // All three channels go in one call so the editor gets the whole color at once
                    // rather than three separate partial changes.
                    _propertiesPanel.ChangeEffectDoublePropertyValues(properties,
                        _getPropertySetterProvider.GetPropertySetter(PropertyCategory.CursorSpotlight));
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
        /// Cursor size
        /// </summary>
        public double Size
        {
            get => _size;
            set
            {
                if (SetProperty(ref _size, value))
                {
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.Size, _size,
                        _getPropertySetterProvider.GetPropertySetter(PropertyCategory.CursorSpotlight));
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
        /// Cursor softness
        /// </summary>
        public double Softness
        {
            get => _softness;
            set
            {
                if (SetProperty(ref _softness, value))
                {
                    // Softness is from 0..1, not 0..100, so divide by 100
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.InnerRadius, _softness / 100.0,
                        _getPropertySetterProvider.GetPropertySetter(PropertyCategory.CursorSpotlight));
                }
            }
        }

        /// <summary>
        /// Whether the softness property is revertable
        /// </summary>
        public bool IsSoftnessRevertable
        {
            get => _isSoftnessRevertable;
            set => SetProperty(ref _isSoftnessRevertable, value);
        }

        /// <summary>
        /// Cursor saturation
        /// </summary>
        public double Saturation
        {
            get => _saturation;
            set
            {
                if (SetProperty(ref _saturation, value))
                {
                    // Saturation is from 0..1, not 0..100, so divide by 100
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.Saturation, _saturation / 100.0,
                        _getPropertySetterProvider.GetPropertySetter(PropertyCategory.CursorSpotlight));
                }
            }
        }

        /// <summary>
        /// Whether the saturation property is revertable
        /// </summary>
        public bool IsSaturationRevertable
        {
            get => _isSaturationRevertable;
            set => SetProperty(ref _isSaturationRevertable, value);
        }

        /// <summary>
        /// Cursor opacity
        /// </summary>
        public double Opacity
        {
            get => _opacity;
            set
            {
                if (SetProperty(ref _opacity, value))
                {
                    // Opacity is from 0..1, not 0..100, so divide by 100
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.Opacity, _opacity / 100.0,
                        _getPropertySetterProvider.GetPropertySetter(PropertyCategory.CursorSpotlight));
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
        /// Cursor blur
        /// </summary>
        public double Blur
        {
            get => _blur;
            set
            {
                if (SetProperty(ref _blur, value))
                {
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.Blur, _blur,
                        _getPropertySetterProvider.GetPropertySetter(PropertyCategory.CursorSpotlight));
                }
            }
        }

        /// <summary>
        /// Whether the blur property is revertable
        /// </summary>
        public bool IsBlurRevertable
        {
            get => _isBlurRevertable;
            set => SetProperty(ref _isBlurRevertable, value);
        }
        
        /// <summary>
        /// Ease in of the cursor spotlight
        /// </summary>
        public double EaseIn
        {
            get => _easeIn;
            set
            {
                if (SetProperty(ref _easeIn, value))
                {
                    // Ease in goes through its own effect-level call rather than a property
                    // setter, so it has no entry in the revertable property list.
                    _propertiesPanel.ChangeEffectEaseIn(EffectType.CursorSpotlight, _easeIn);
                    // IsEaseInRevertable is computed from EaseIn and has no setter of its own, so
                    // its change must be raised by hand here.
                    OnPropertyChanged(nameof(IsEaseInRevertable));
                }
            }
        }

        /// <summary>
        /// Whether the ease in property is revertable
        /// Works for the cursor spotlight because the ease out and ease in go at the same time,
        /// so only can revert both or neither. If we ever make the spotlight ease in and out
        /// separately, then this will have to be changed to refresh like 7.2 where the
        /// app can update the one value if one is 0 and the other is not.
        /// </summary>
        public bool IsEaseInRevertable => EaseIn != 0;

        /// <summary>
        /// Ease out of the cursor spotlight
        /// </summary>
        public double EaseOut
        {
            get => _easeOut;
            set
            {
                if (SetProperty(ref _easeOut, value))
                {
                    _propertiesPanel.ChangeEffectEaseOut(EffectType.CursorSpotlight, _easeOut);
                    // IsEaseOutRevertable is computed from EaseOut and has no setter of its own,
                    // so its change must be raised by hand here.
                    OnPropertyChanged(nameof(IsEaseOutRevertable));
                }
            }
        }

        /// <summary>
        /// Whether the ease out property is revertable
        /// Works for the cursor spotlight because the ease out and ease in go at the same time,
        /// so only can revert both or neither. If we ever make the spotlight ease in and out
        /// separately, then this will have to be changed to refresh like 7.2 where the
        /// app can update the one value if one is 0 and the other is not.
        /// </summary>
        public bool IsEaseOutRevertable => EaseOut != 0;

        /// <summary>
        /// Gets the properties that represent cursor spotlight color
        /// </summary>
        /// <returns>The properties that represent cursor spotlight color</returns>
        private IEnumerable<PropertyType> ColorProperties()
        {
            // A new list is built on each call. Both the revert commands and
            // UpdateRevertableProperties depend on this exact set of three channels.
            return new List<PropertyType>()
            {
                PropertyType.ColorR, PropertyType.ColorG, PropertyType.ColorB
            };
        }
        #region Revert

        private void RevertAll()
        {
            // Ease in and ease out are not in this list, so reverting everything leaves them
            // unchanged; they have their own revert commands.
            var propertyTypes = new List<PropertyType>
            {
                PropertyType.Size, PropertyType.InnerRadius, PropertyType.Saturation,
                PropertyType.Opacity, PropertyType.Blur
            }.Concat(ColorProperties());
            // The revert goes through the revert setter from the provider, not the category setter
            // used for edits.
            _propertiesPanel.RevertEffect(EffectType.CursorSpotlight, propertyTypes, _getPropertySetterProvider.GetRevertPropertySetter());
        }

        /// <summary>
        /// Command with the logic to revert all the cursor spotlight properties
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
        /// Command with the logic to revert the size property
        /// </summary>
        public ICommand RevertSizeCommand => _revertSizeCommand ??
                                              (_revertSizeCommand = new RelayCommand(() => _propertiesPanel.RevertPropertyValue(PropertyType.Size, _getPropertySetterProvider.GetRevertPropertySetter()), () => true));

        /// <summary>
        /// Command with the logic to revert the softness property
        /// </summary>
        public ICommand RevertSoftnessCommand => _revertSoftnessCommand ??
                                                 (_revertSoftnessCommand = new RelayCommand(() => _propertiesPanel.RevertPropertyValue(PropertyType.InnerRadius, _getPropertySetterProvider.GetRevertPropertySetter()), () => true));

        /// <summary>
        /// Command with the logic to revert the saturation property
        /// </summary>
        public ICommand RevertSaturationCommand => _revertSaturationCommand ??
                                                   (_revertSaturationCommand = new RelayCommand(() => _propertiesPanel.RevertPropertyValue(PropertyType.Saturation, _getPropertySetterProvider.GetRevertPropertySetter()), () => true));

        /// <summary>
        /// Command with the logic to revert the opacity property
        /// </summary>
        public ICommand RevertOpacityCommand => _revertOpacityCommand ??
                                                (_revertOpacityCommand = new RelayCommand(() => _propertiesPanel.RevertPropertyValue(PropertyType.Opacity, _getPropertySetterProvider.GetRevertPropertySetter()), () => true));

        /// <summary>
        /// Command with the logic to revert the blur property
        /// </summary>
        public ICommand RevertBlurCommand => _revertBlurCommand ??
                                              (_revertBlurCommand = new RelayCommand(() => _propertiesPanel.RevertPropertyValue(PropertyType.Blur, _getPropertySetterProvider.GetRevertPropertySetter()), () => true));

        /// <summary>
        /// Command with the logic to revert the ease in
        /// </summary>
        public ICommand RevertEaseInCommand => _revertEaseInCommand ??
                                               (_revertEaseInCommand = new RelayCommand(() => _propertiesPanel.ChangeEffectEaseIn(EffectType.CursorSpotlight, 0), () => true));

        /// <summary>
        /// Command with the logic to revert the ease out property
        /// </summary>
        public ICommand RevertEaseOutCommand => _revertEaseOutCommand ??
                                                (_revertEaseOutCommand = new RelayCommand(() => _propertiesPanel.ChangeEffectEaseOut(EffectType.CursorSpotlight, 0), () => true));

        #endregion

        /// <summary>
        /// Updates the view model with any new revertable properties
        /// </summary>
        /// <param name="revertableProperties">The revertable properties</param>
        public void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties)
        {
            // Color counts as revertable when any one of the R, G or B channels is listed. The
            // list is enumerated once per check, so a lazy sequence is evaluated up to six times.
            IsColorRevertable = revertableProperties.Intersect(ColorProperties()).Any();
            IsSizeRevertable = revertableProperties.Contains(PropertyType.Size);
            IsSoftnessRevertable = revertableProperties.Contains(PropertyType.InnerRadius);
            IsSaturationRevertable = revertableProperties.Contains(PropertyType.Saturation);
            IsOpacityRevertable = revertableProperties.Contains(PropertyType.Opacity);
            IsBlurRevertable = revertableProperties.Contains(PropertyType.Blur);

        }

        /// <summary>
        /// Updates the properties when the ease in/out of the spotlight are changed. In 7.2, the app allows
        /// the ease in/out to be different values and so only one has to be revertable. In 8.0, the app
        /// does not allow the ease in/out to be different values, so the code updates both at the same time.
        /// </summary>
        /// <param name="args">Event arguments that contain the ease in/ease out spotlight values</param>
        public void UpdateEaseInOutProperties(EaseInOutEventArgs args)
        {
            // EaseIn is set before EaseOut, and each setter sends its value back to the editor
            // only when it has changed.
            EaseIn = args.CursorSpotlightEaseIn;
            EaseOut = args.CursorSpotlightEaseOut;
        }
    }
}
