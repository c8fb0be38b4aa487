/*
 * Backs a drop shadow effect panel. Each value setter stores the new value, sends it to the
 * properties panel through the setter for the Visual property category, and raises change
 * notification for its matching revertable flag. Values are converted on the way out: the angle
 * from degrees to radians, opacity from a percentage to a fraction, and color channels to the 0–1
 * range. The offset, the angle and the quick direction selector drive one another through
 * UpdateQuickDropShadowUI and ChangeQuickDropShadowAngle. Revertable flags are pushed in from
 * outside through the two Update methods, and the revert commands hand the work to the properties
 * panel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.Windows.Media;
using InteropDependencies.Effects;
using InteropDependencies.PropertiesPanel;
using WPFCommonControls;
using WPFCommonFiles;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.ViewModel;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFPropertiesPanel.Effects;
using WPFPropertiesPanel.Helpers;
using WPFPropertiesPanel.Presets;

namespace WPFPropertiesPanel.ViewModel.VisualEffects
{
    /// <summary>
    /// Exposes HistoryFreezer to meet IHistoryFreezerProvider, and serves as the
    /// IDropShadowViewModel that the Update methods and bound commands work through.
    /// </summary>
    public class DropShadowViewModel : ViewModelBase, IDropShadowViewModel, IHistoryFreezerProvider
    {
        private readonly IPropertiesPanel _propertiesPanel;
        private readonly IGetPropertySetterProvider _getPropertySetterProvider;
        private readonly IDropShadowAngleToDirectionConverter _dropShadowAngleToDirectionConverter;

        public ITimelineSelectionState TimelineSelectionState { get; }

        /// <summary>
        /// UpdateDropShadowRevertableProperties sets the first five flags, and
        /// UpdateDropShadowEaseInOutProperties sets the two ease flags; neither method touches the
        /// other's flags.
        /// </summary>
        private bool _isDropShadowAngleRevertable;
        private bool _isDropShadowOffsetRevertable;
        private bool _isDropShadowColorRevertable;
        private bool _isDropShadowOpacityRevertable;
        private bool _isDropShadowBlurRevertable;
        private bool _isDropShadowEaseInRevertable;
        private bool _isDropShadowEaseOutRevertable;

        /// <summary>
        /// Quick direction selection, derived from the offset and angle in UpdateQuickDropShadowUI;
        /// setting it to a new value also drives ChangeQuickDropShadowAngle.
        /// </summary>
        private Direction _quickDropShadowAngle;
        private bool _showQuickDropShadowAngle;
        private double _dropShadowOffset;
        /// <summary>
        /// Held in degrees; the panel receives radians from the DropShadowAngle setter.
        /// </summary>
        private double _dropShadowAngle;
        /// <summary>
        /// Held as a percentage; the setter divides by 100 before sending it.
        /// </summary>
        private double _dropShadowOpacity;
        private double _dropShadowBlur;
        private double _dropShadowEaseIn;
        private double _dropShadowEaseOut;

        /// <summary>
        /// Created lazily by each command getter and then reused.
        /// </summary>
        private ICommand _revertDropShadowCommand, _revertDropShadowColorCommand, _revertDropShadowOffsetCommand, _revertDropShadowAngleCommand,
            _revertDropShadowOpacityCommand, _revertDropShadowBlurCommand, _revertDropShadowEaseInCommand,
            _revertDropShadowEaseOutCommand;

        public IColorPickerStateViewModel ColorPickerStateViewModel { get; }
        public IPresetableEffectViewModel PresetableEffectViewModel { get; }
        public IEffectModifier EffectModifier { get; }
        public Theming.Colors.IThemeColorPaletteFactory ThemeColorPaletteFactory { get; }
        public IPropertiesExpander PropertiesExpander { get; }

        public IHistoryFreezer HistoryFreezer { get; }

        private Color _dropShadowColor = Colors.Black;

        private bool _showDropShadowColorSwatch = true;

        /// <summary>
        /// Offset restored when a direction is picked while the offset is zero; it starts at 4, so
        /// the first restore from zero is never a zero offset.
        /// </summary>
        private double _previousDropShadowOffsetCache = 4;

        /// <summary>
        /// Every injected dependency is required and a null throws ArgumentNullException;
        /// BypassableEffectViewModel and PropertiesExpander are built here, not injected.
        /// </summary>
        public DropShadowViewModel(ITimelineSelectionState timelineSelectionState, IPropertiesPanel propertiesPanel, IGetPropertySetterProvider getPropertySetter, IHistoryFreezer historyFreezer, IDropShadowAngleToDirectionConverter dropShadowAngleToDirectionConverter, IColorPickerStateViewModel colorPickerStateViewModel, IEffectModifier effectModifier, Theming.Colors.IThemeColorPaletteFactory themeColorPaletteFactory, IPresetableEffectViewModel presetableEffectViewmodel)
        {
            TimelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _getPropertySetterProvider = getPropertySetter ?? throw new ArgumentNullException(nameof(getPropertySetter));
            HistoryFreezer = historyFreezer ?? throw new ArgumentNullException(nameof(historyFreezer));
            _dropShadowAngleToDirectionConverter = dropShadowAngleToDirectionConverter ?? throw new ArgumentNullException(nameof(dropShadowAngleToDirectionConverter));
            ColorPickerStateViewModel = colorPickerStateViewModel ?? throw new ArgumentNullException(nameof(colorPickerStateViewModel));
            EffectModifier = effectModifier ?? throw new ArgumentNullException(nameof(effectModifier));
            ThemeColorPaletteFactory = themeColorPaletteFactory ?? throw new ArgumentNullException(nameof(themeColorPaletteFactory));
            PresetableEffectViewModel = presetableEffectViewmodel ?? throw new ArgumentNullException(nameof(presetableEffectViewmodel));

            BypassableEffectViewModel = new BypassableEffectViewModel(_propertiesPanel, EffectType.DropShadow);
            PropertiesExpander = new PropertiesExpander();
        }

        public bool IsDropShadowAngleRevertable
        {
            get { return _isDropShadowAngleRevertable; }
            set { SetProperty(ref _isDropShadowAngleRevertable, value); }
        }

        public bool IsDropShadowOffsetRevertable
        {
            get { return _isDropShadowOffsetRevertable; }
            set { SetProperty(ref _isDropShadowOffsetRevertable, value); }
        }

        public bool IsDropShadowColorRevertable
        {
            get { return _isDropShadowColorRevertable; }
            set { SetProperty(ref _isDropShadowColorRevertable, value); }
        }

        public bool IsDropShadowOpacityRevertable
        {
            get { return _isDropShadowOpacityRevertable; }
            set { SetProperty(ref _isDropShadowOpacityRevertable, value); }
        }

        public bool IsDropShadowBlurRevertable
        {
            get { return _isDropShadowBlurRevertable; }
            set { SetProperty(ref _isDropShadowBlurRevertable, value); }
        }

        public bool IsDropShadowEaseInRevertable
        {
            get { return _isDropShadowEaseInRevertable; }
            set { SetProperty(ref _isDropShadowEaseInRevertable, value); }
        }

        public bool IsDropShadowEaseOutRevertable
        {
            get { return _isDropShadowEaseOutRevertable; }
            set { SetProperty(ref _isDropShadowEaseOutRevertable, value); }
        }

        public Direction QuickDropShadowAngle
        {
            get { return _quickDropShadowAngle; }
            set
            {
                // Only a real change calls ChangeQuickDropShadowAngle, which stops the loop with
                // UpdateQuickDropShadowUI once the direction settles on the same value.
                if (SetProperty(ref _quickDropShadowAngle, value))
                {
                    ChangeQuickDropShadowAngle(QuickDropShadowAngle);
                }
            }
        }

        public bool ShowQuickDropShadowAngle
        {
            get { return _showQuickDropShadowAngle; }
            set { SetProperty(ref _showQuickDropShadowAngle, value); }
        }

        public Color DropShadowColor
        {
            get { return _dropShadowColor; }
            set
            {
                // All four channels go out in one call, each scaled by 255; for example, R = 128
                // is sent as 128/255 ≈ 0.502, and A = 255 is sent as 1.0.
                if (SetProperty(ref _dropShadowColor, value))
                {
                    var propertyValues = new Dictionary<PropertyType, double>
                    {
                        {PropertyType.DropShadowColorRed, (double)value.R/Byte.MaxValue},
                        {PropertyType.DropShadowColorGreen, (double)value.G/Byte.MaxValue},
                        {PropertyType.DropShadowColorBlue, (double)value.B/Byte.MaxValue},
                        {PropertyType.DropShadowColorAlpha, (double)value.A/Byte.MaxValue}
                    };
                    _propertiesPanel.ChangeEffectDoublePropertyValues(propertyValues, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Visual));
                    // The flag's value is unchanged, but the notification makes bound UI read it
                    // again after the edit.
                    OnPropertyChanged(nameof(IsDropShadowColorRevertable));
                }
            }
        }

        public bool ShowDropShadowColorSwatch
        {
            get { return _showDropShadowColorSwatch; }
            set { SetProperty(ref _showDropShadowColorSwatch, value); }
        }

        private void ChangeQuickDropShadowAngle(Direction direction)
        {
            // While the panel reports a UI update, direction changes made by
            // UpdateQuickDropShadowUI must not write the offset or angle back.
            if (_propertiesPanel.IsUIUpdating())
            {
                return;
            }

            // Choosing None hides the offset: an offset of 6 is cached as 6, then set to 0. If the
            // offset is already 0, nothing is cached, so an earlier non-zero value is kept.
            if (direction == Direction.None && DropShadowOffset != 0)
            {
                _previousDropShadowOffsetCache = DropShadowOffset;
                DropShadowOffset = 0;
            }
            else if (direction == Direction.Three)
            {
                // Direction.Three only hides the quick selector and leaves the angle alone; the
                // restore step below still applies to it.
                ShowQuickDropShadowAngle = false;
            }
            else if (direction != Direction.None)
            {
                // Setting the angle sends radians to the panel and reruns UpdateQuickDropShadowUI.
                // With a zero offset, that briefly moves the selection to None, and the nested
                // call does nothing.
                DropShadowAngle = _dropShadowAngleToDirectionConverter.GetAngleFromDirection(direction);
            }

            // This check uses the direction parameter, not the current selection. With offset 0
            // and cache 6, picking a direction sets the angle, then sets the offset back to 6.
            // That setter moves the selection to the direction closest to the angle, and the
            // nested call finds the angle unchanged.
            if (direction != Direction.None && DropShadowOffset == 0)
            {
                DropShadowOffset = _previousDropShadowOffsetCache;
            }
        }

        public double DropShadowOffset
        {
            get { return _dropShadowOffset; }
            set
            {
                if (SetProperty(ref _dropShadowOffset, value))
                {
                    // The offset is sent unscaled; the quick direction is then recomputed, because
                    // an offset of 0 always shows None.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.DropShadowOffset, value,
                        _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Visual));
                    UpdateQuickDropShadowUI(_dropShadowAngle);
                    OnPropertyChanged(nameof(IsDropShadowOffsetRevertable));
                }
            }
        }

        public double DropShadowAngle
        {
            get { return _dropShadowAngle; }
            set
            {
                if (SetProperty(ref _dropShadowAngle, value))
                {
                    
                    // Degrees to radians: 90 is sent as 90·π/180 ≈ 1.5708.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.DropShadowAngle, value * Math.PI / 180,
                        _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Visual));
                    // Passes the stored degree value, which the converter compares against
                    // directions.
                    UpdateQuickDropShadowUI(_dropShadowAngle);
                    OnPropertyChanged(nameof(IsDropShadowAngleRevertable));
                }
            }
        }

        public double DropShadowOpacity
        {
            get { return _dropShadowOpacity; }
            set
            {
                if (SetProperty(ref _dropShadowOpacity, value))
                {
                    // Percentage to fraction: 50 is sent as 0.5.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.DropShadowOpacity, value / 100,
                        _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Visual));
                    OnPropertyChanged(nameof(IsDropShadowOpacityRevertable));
                }
            }
        }

        public double DropShadowBlur
        {
            get { return _dropShadowBlur; }
            set
            {
                if (SetProperty(ref _dropShadowBlur, value))
                {
                    // Blur is stored in the panel's blur radius property without scaling.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.DropShadowBlurRadius, value,
                        _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Visual));
                    OnPropertyChanged(nameof(IsDropShadowBlurRevertable));
                }
            }
        }

        public double DropShadowEaseIn
        {
            get { return _dropShadowEaseIn; }
            set
            {
                if (SetProperty(ref _dropShadowEaseIn, value))
                {
                    // Ease values go through an effect-specific panel call keyed by EffectType,
                    // not through a property setter.
                    _propertiesPanel.ChangeEffectEaseIn(EffectType.DropShadow, _dropShadowEaseIn);
                    OnPropertyChanged(nameof(IsDropShadowEaseInRevertable));
                }
            }
        }

        public double DropShadowEaseOut
        {
            get { return _dropShadowEaseOut; }
            set
            {
                if (SetProperty(ref _dropShadowEaseOut, value))
                {
                    _propertiesPanel.ChangeEffectEaseOut(EffectType.DropShadow, _dropShadowEaseOut);
                    OnPropertyChanged(nameof(IsDropShadowEaseOutRevertable));
                }
            }
        }

        private void UpdateQuickDropShadowUI(double direction)
        {
            // Callers pass the angle in degrees as the direction parameter. A zero offset wins
            // over any angle and shows None.
            if (DropShadowOffset == 0)
            {
                QuickDropShadowAngle = Direction.None;
                return;
            }
            // Setting this can call ChangeQuickDropShadowAngle, which returns early while the
            // panel reports a UI update.
            QuickDropShadowAngle = _dropShadowAngleToDirectionConverter.GetClosestDirectionToAngle(direction);
        }

        /// <summary>
        /// Each flag is a membership test on the incoming sequence, so the sequence is enumerated
        /// once per flag. Color counts as revertable when any one of its four channels is listed,
        /// and the ease flags are left untouched.
        /// </summary>
        public void UpdateDropShadowRevertableProperties(IEnumerable<PropertyType> revertableProperties)
        {
            IsDropShadowAngleRevertable = revertableProperties.Contains(PropertyType.DropShadowAngle);
            IsDropShadowOffsetRevertable = revertableProperties.Contains(PropertyType.DropShadowOffset);
            IsDropShadowColorRevertable = revertableProperties.Intersect(DropShadowColorComponents()).Any();
            IsDropShadowOpacityRevertable = revertableProperties.Contains(PropertyType.DropShadowOpacity);
            IsDropShadowBlurRevertable = revertableProperties.Contains(PropertyType.DropShadowBlurRadius);
        }

        /// <summary>
        /// These go through the public setters, so a changed ease value is sent back to the panel
        /// by ChangeEffectEaseIn or ChangeEffectEaseOut before its flag is overwritten from the
        /// args.
        /// </summary>
        public void UpdateDropShadowEaseInOutProperties(EaseInOutEventArgs args)
        {
            DropShadowEaseIn = args.DropShadowEaseIn;
            IsDropShadowEaseInRevertable = args.DropShadowEaseInRevertable;
            
            DropShadowEaseOut = args.DropShadowEaseOut;
            IsDropShadowEaseOutRevertable = args.DropShadowEaseOutRevertable;
        }

        /// <summary>
        /// Returns a new list on each call, so callers that concatenate or intersect it share no
        /// state.
        /// </summary>
        public List<PropertyType> DropShadowColorComponents()
        {
            return new List<PropertyType>
            {
                PropertyType.DropShadowColorRed, 
                PropertyType.DropShadowColorGreen, 
                PropertyType.DropShadowColorBlue,
                PropertyType.DropShadowColorAlpha
            };
        }

        /// <summary>
        /// Reverts the four scalar properties plus the four color channels, eight in all, in one
        /// RevertEffect call; ease in and out are not included and have their own commands.
        /// </summary>
        private void RevertDropShadow()
        {
            var properties = new List<PropertyType>
            {
                PropertyType.DropShadowOffset,
                PropertyType.DropShadowAngle,
                PropertyType.DropShadowOpacity,
                PropertyType.DropShadowBlurRadius
            };
            IEnumerable<PropertyType> propertiesToRevert = properties.Concat(DropShadowColorComponents());
            _propertiesPanel.RevertEffect(EffectType.DropShadow, propertiesToRevert,
                _getPropertySetterProvider.GetRevertPropertySetter());
        }

        public ICommand RevertDropShadowCommand
        {
            get
            {
                // Built on first access and cached; canExecute always returns true, so the command
                // never disables itself.
                return _revertDropShadowCommand ?? (_revertDropShadowCommand = new RelayCommand(
                    action: () => { RevertDropShadow(); },
                    canExecute: () => true));
            }
        }

        public ICommand RevertDropShadowColorCommand
        {
            get
            {
                return _revertDropShadowColorCommand ?? (_revertDropShadowColorCommand =
                           new RelayCommand(
                               action:
                               () =>
                               {
                                   // All four color channels are reverted together, matching how
                                   // the color setter writes them.
                                   _propertiesPanel.RevertPropertyValues(DropShadowColorComponents(),
                                       _getPropertySetterProvider.GetRevertPropertySetter());
                               },
                               canExecute: () => true));
            }
        }

        public ICommand RevertDropShadowOffsetCommand
        {
            get
            {
                return _revertDropShadowOffsetCommand ?? (_revertDropShadowOffsetCommand = new RelayCommand(
                    action:
                    () =>
                    {
                        // Like the angle, opacity and blur commands below, this reverts one
                        // property through the revert setter, not the Visual one.
                        _propertiesPanel.RevertPropertyValue(PropertyType.DropShadowOffset,
                            _getPropertySetterProvider.GetRevertPropertySetter());
                    },
                    canExecute: () => true));
            }
        }

        public ICommand RevertDropShadowAngleCommand
        {
            get
            {
                return _revertDropShadowAngleCommand ?? (_revertDropShadowAngleCommand = new RelayCommand(
                    action:
                    () =>
                    {
                        _propertiesPanel.RevertPropertyValue(PropertyType.DropShadowAngle,
                            _getPropertySetterProvider.GetRevertPropertySetter());
                    },
                    canExecute: () => true));
            }
        }

        public ICommand RevertDropShadowOpacityCommand
        {
            get
            {
                return _revertDropShadowOpacityCommand ?? (_revertDropShadowOpacityCommand = new RelayCommand(
                    action:
                    () =>
                    {
                        _propertiesPanel.RevertPropertyValue(PropertyType.DropShadowOpacity,
                            _getPropertySetterProvider.GetRevertPropertySetter());
                    },
                    canExecute: () => true));
            }
        }

        public ICommand RevertDropShadowBlurCommand
        {
            get
            {
                return _revertDropShadowBlurCommand ?? (_revertDropShadowBlurCommand = new RelayCommand(
                    action:
                    () =>
                    {
                        _propertiesPanel.RevertPropertyValue(PropertyType.DropShadowBlurRadius,
                            _getPropertySetterProvider.GetRevertPropertySetter());
                    },
                    canExecute: () => true));
            }
        }

        public ICommand RevertDropShadowEaseInCommand
        {
            get
            {
                return _revertDropShadowEaseInCommand ?? (_revertDropShadowEaseInCommand = new RelayCommand(
                    action:
                    () =>
                    {
                        // Ease reverts are keyed by effect type alone and take no property setter,
                        // mirroring the ease setters.
                        _propertiesPanel.RevertEffectEaseIn(EffectType.DropShadow);
                    },
                    canExecute: () => true));
            }
        }

        public ICommand RevertDropShadowEaseOutCommand
        {
            get
            {
                return _revertDropShadowEaseOutCommand ?? (_revertDropShadowEaseOutCommand = new RelayCommand(
                    action:
                    () =>
                    {
                        _propertiesPanel.RevertEffectEaseOut(EffectType.DropShadow);
                    },
                    canExecute: () => true));
            }
        }

        /// <summary>
        /// Created in the constructor for EffectType.DropShadow with the same properties panel.
        /// </summary>
        public IBypassableEffectViewModel BypassableEffectViewModel { get; }
    }
}
