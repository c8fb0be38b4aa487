/*
 * Exposes the left click scope effect's color, opacity, size, duration and show-before setting for
 * binding, and pushes each changed value to the properties panel under the LeftClickScope
 * category. Color is the one property that maps to several panel values. Its setter splits it into
 * red, green and blue channels sent in one ChangeEffectDoublePropertyValues call. ColorProperties
 * supplies those same three PropertyTypes to the color revert, the revert-all group and the color
 * revertable check. Opacity is held in percent and scaled to a fraction before sending.
 */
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
    /// <summary>
    /// The view model for the Left Click Scope effect in the properties panel.
    /// </summary>
    public class LeftClickScopeViewModel : ViewModelBase, ILeftClickScopeViewModel
    {
        /// <summary>
        /// The panel that receives every value change and revert, and the one handed to the bypass
        /// view model in the constructor.
        /// </summary>
        private readonly WPFCommonFiles.Interfaces.IPropertiesPanel _propertiesPanel;
        /// <summary>
        /// Asked for a LeftClickScope property setter on each change and for a revert setter on
        /// each revert, never cached.
        /// </summary>
        private readonly IGetPropertySetterProvider _getPropertySetterProvider;

        /// <summary>
        /// Only the R, G and B channels of this color are ever sent to the panel; the alpha channel
        /// stays local.
        /// </summary>
        private Color _color;
        private bool _isColorRevertable;
        /// <summary>
        /// Held in percent; the Opacity setter divides it by 100 before sending.
        /// </summary>
        private double _opacity;
        private bool _isOpacityRevertable;
        private double _size;
        private bool _isSizeRevertable;
        private double _duration;
        private bool _isDurationRevertable;
        /// <summary>
        /// Nullable; null is stored and notified but never sent, see the ShouldShowBefore setter.
        /// </summary>
        private bool? _shouldShowBefore;
        private bool _isShouldShowBeforeRevertable;

        /// <summary>
        /// Each command field is filled lazily on first read of its property and reused afterwards.
        /// </summary>
        private ICommand _revertAllCommand;
        private ICommand _revertColorCommand;
        private ICommand _revertOpacityCommand;
        private ICommand _revertSizeCommand;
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
        /// Constructs a new instance of LeftClickScopeViewModel.
        /// </summary>
        public LeftClickScopeViewModel(
                WPFCommonFiles.Interfaces.IPropertiesPanel propertiesPanel,
                IGetPropertySetterProvider getPropertySetterProvider,
                IEffectModifier effectModifier,
                ITimelineSelectionState timelineSelectionState,
                Theming.Colors.IThemeColorPaletteFactory themeColorPaletteFactory,
                IColorPickerStateViewModel colorPickerStateViewModel,
                IHistoryFreezer historyFreezer,
                IPresetableEffectViewModel presetableEffectViewModel)
        {
            // Dependencies are null-checked in parameter order, and the first null one aborts
            // construction with its name in the exception.
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _getPropertySetterProvider = getPropertySetterProvider ?? throw new ArgumentNullException(nameof(getPropertySetterProvider));
            EffectModifier = effectModifier ?? throw new ArgumentNullException(nameof(effectModifier));
            TimelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
            ThemeColorPaletteFactory = themeColorPaletteFactory ?? throw new ArgumentNullException(nameof(themeColorPaletteFactory));
            ColorPickerStateViewModel = colorPickerStateViewModel ?? throw new ArgumentNullException(nameof(colorPickerStateViewModel));
            HistoryFreezer = historyFreezer ?? throw new ArgumentNullException(nameof(historyFreezer));
            PresetableEffectViewModel = presetableEffectViewModel ?? throw new ArgumentNullException(nameof(presetableEffectViewModel));

            // Needs the panel assigned above, so this must stay after the _propertiesPanel
            // assignment.
            BypassableEffectViewModel = new BypassableEffectViewModel(_propertiesPanel, InteropDependencies.Effects.EffectType.LeftClickScope);
            PropertiesExpander = new PropertiesExpander();
        }

        /// <summary>
        /// Starts true and is changed only through ShouldShowColorSwatch; no code in this class
        /// reads it for its own logic.
        /// </summary>
        private bool _shouldShowColorSwatch = true;

        #region Properties

        public Color Color
        {
            get => _color;
            set
            {
                // Nothing is sent unless SetProperty reports a change.
                if (SetProperty(ref _color, value))
                {
                    // Each byte channel (0 to 255) is scaled to 0 to 1, so R = 255 becomes 1.0 and
                    // G = 128 becomes 128 / 255.0 ≈ 0.502. Dividing by 255.0 rather than 255 keeps
                    // the result a double.
                    var propertyValues = new Dictionary<InteropDependencies.PropertiesPanel.PropertyType, double>
                    {
                        { InteropDependencies.PropertiesPanel.PropertyType.LeftClickScopeRed, value.R / 255.0 },
                        { InteropDependencies.PropertiesPanel.PropertyType.LeftClickScopeGreen, value.G / 255.0 },
                        { InteropDependencies.PropertiesPanel.PropertyType.LeftClickScopeBlue, value.B / 255.0 },
                    };

                    // All three channels go to the panel in a single call, with one setter for the
                    // whole color.
                    _propertiesPanel.ChangeEffectDoublePropertyValues(
                        propertyValues,
                        _getPropertySetterProvider.GetPropertySetter(PropertyCategory.LeftClickScope));
                }
            }
        }

        public bool ShouldShowColorSwatch
        {
            get => _shouldShowColorSwatch;
            set => SetProperty(ref _shouldShowColorSwatch, value);
        }

        public bool IsColorRevertable
        {
            get => _isColorRevertable;
            set => SetProperty(ref _isColorRevertable, value);
        }

        public double Opacity
        {
            get => _opacity;
            set
            {
                // Forwarded only when the percent value actually changed.
                if (SetProperty(ref _opacity, value))
                {
                    // Percent to fraction: an Opacity of 50 is sent as 0.5. Because _opacity is a
                    // double, this is not integer division.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(
                            InteropDependencies.PropertiesPanel.PropertyType.LeftClickScopeOpacity,
                            _opacity / 100,
                            _getPropertySetterProvider.GetPropertySetter(PropertyCategory.LeftClickScope));
                }
            }
        }

        public bool IsOpacityRevertable
        {
            get => _isOpacityRevertable;
            set => SetProperty(ref _isOpacityRevertable, value);
        }

        public double Size
        {
            get => _size;
            set
            {
                if (SetProperty(ref _size, value))
                {
                    // Size is sent unscaled, unlike Opacity.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(
                            InteropDependencies.PropertiesPanel.PropertyType.LeftClickScopeSize,
                            _size,
                            _getPropertySetterProvider.GetPropertySetter(PropertyCategory.LeftClickScope));
                }
            }
        }

        public bool IsSizeRevertable
        {
            get => _isSizeRevertable;
            set => SetProperty(ref _isSizeRevertable, value);
        }

        public double Duration
        {
            get => _duration;
            set
            {
                if (SetProperty(ref _duration, value))
                {
                    // Duration is sent unscaled and only on a reported change.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(
                            InteropDependencies.PropertiesPanel.PropertyType.LeftClickScopeDuration,
                            _duration,
                            _getPropertySetterProvider.GetPropertySetter(PropertyCategory.LeftClickScope));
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
                // Null passes the change check but not HasValue, so only bindings hear about it.
                if (SetProperty(ref _shouldShowBefore, value) && _shouldShowBefore.HasValue)
                {
                    // True sends 25.0 and false sends 100.0, the same numbers the ripple effect
                    // uses for its own show-before property.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(
                            InteropDependencies.PropertiesPanel.PropertyType.LeftClickScopeShowBefore,
                            _shouldShowBefore.Value ? 25.0 : 100.0,
                            _getPropertySetterProvider.GetPropertySetter(PropertyCategory.LeftClickScope));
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
        /// Returns a new list of the three channel types on each call. The color revert, Revert All
        /// and IsColorRevertable all depend on this exact set matching the channels the Color
        /// setter sends.
        /// </summary>
        private IEnumerable<InteropDependencies.PropertiesPanel.PropertyType> ColorProperties() =>
            new List<InteropDependencies.PropertiesPanel.PropertyType>
            {
                InteropDependencies.PropertiesPanel.PropertyType.LeftClickScopeRed,
                InteropDependencies.PropertiesPanel.PropertyType.LeftClickScopeGreen,
                InteropDependencies.PropertiesPanel.PropertyType.LeftClickScopeBlue
            };

        /// <summary>
        /// Concat is lazy: groupTypes yields the four non-color types followed by the three
        /// channels, seven PropertyTypes in all, and is enumerated only when RevertEffect reads it.
        /// </summary>
        private void RevertAll()
        {
            IEnumerable<InteropDependencies.PropertiesPanel.PropertyType> groupTypes =
                new List<InteropDependencies.PropertiesPanel.PropertyType>
                {
                    InteropDependencies.PropertiesPanel.PropertyType.LeftClickScopeOpacity,
                    InteropDependencies.PropertiesPanel.PropertyType.LeftClickScopeSize,
                    InteropDependencies.PropertiesPanel.PropertyType.LeftClickScopeDuration,
                    InteropDependencies.PropertiesPanel.PropertyType.LeftClickScopeShowBefore,
                }.Concat(ColorProperties());
            _propertiesPanel.RevertEffect(
                    InteropDependencies.Effects.EffectType.LeftClickScope,
                    groupTypes,
                    _getPropertySetterProvider.GetRevertPropertySetter());
        }

        /// <summary>
        /// Always executable, so Revert All does not consult any Is*Revertable flag.
        /// </summary>
        public ICommand RevertAllCommand =>
            _revertAllCommand ?? (_revertAllCommand = new RelayCommand(
                () => RevertAll(),
                () => true));
        /// <summary>
        /// Reverts all three channels in one RevertPropertyValues call, mirroring how the Color
        /// setter sends them together.
        /// </summary>
        public ICommand RevertColorCommand =>
            _revertColorCommand ?? (_revertColorCommand = new RelayCommand(
                () => _propertiesPanel.RevertPropertyValues(
                    ColorProperties(),
                    _getPropertySetterProvider.GetRevertPropertySetter()),
                () => true));
        /// <summary>
        /// Single-property revert; the revert setter is fetched when the command runs.
        /// </summary>
        public ICommand RevertOpacityCommand =>
            _revertOpacityCommand ?? (_revertOpacityCommand = new RelayCommand(
                () => _propertiesPanel.RevertPropertyValue(
                    InteropDependencies.PropertiesPanel.PropertyType.LeftClickScopeOpacity,
                    _getPropertySetterProvider.GetRevertPropertySetter()),
                () => true));
        public ICommand RevertSizeCommand =>
            _revertSizeCommand ?? (_revertSizeCommand = new RelayCommand(
                () => _propertiesPanel.RevertPropertyValue(
                    InteropDependencies.PropertiesPanel.PropertyType.LeftClickScopeSize,
                    _getPropertySetterProvider.GetRevertPropertySetter()),
                () => true));
        public ICommand RevertDurationCommand =>
            _revertDurationCommand ?? (_revertDurationCommand = new RelayCommand(
                () => _propertiesPanel.RevertPropertyValue(
                    InteropDependencies.PropertiesPanel.PropertyType.LeftClickScopeDuration,
                    _getPropertySetterProvider.GetRevertPropertySetter()),
                () => true));
        public ICommand RevertShouldShowBeforeCommand =>
            _revertShouldShowBeforeCommand ?? (_revertShouldShowBeforeCommand = new RelayCommand(
                () => _propertiesPanel.RevertPropertyValue(
                    InteropDependencies.PropertiesPanel.PropertyType.LeftClickScopeShowBefore,
                    _getPropertySetterProvider.GetRevertPropertySetter()),
                () => true));

        #endregion

        /// <summary>
        /// Each Contains or Intersect enumerates revertableProperties again, so it must yield the
        /// same items on every pass; a null sequence throws ArgumentNullException on the first
        /// call.
        /// </summary>
        public void UpdateRevertableProperties(IEnumerable<InteropDependencies.PropertiesPanel.PropertyType> revertableProperties)
        {
            // Color Properties
            IsColorRevertable = revertableProperties.Intersect(ColorProperties()).Any();
            // Each remaining flag is true only when its own PropertyType is in the list; types
            // from other effects do not affect them.
            IsOpacityRevertable = revertableProperties.Contains(InteropDependencies.PropertiesPanel.PropertyType.LeftClickScopeOpacity);

            // Timing Properties
            IsDurationRevertable = revertableProperties.Contains(InteropDependencies.PropertiesPanel.PropertyType.LeftClickScopeDuration);

            // Sizing properties
            IsSizeRevertable = revertableProperties.Contains(InteropDependencies.PropertiesPanel.PropertyType.LeftClickScopeSize);

            // Appear Order Properties
            IsShouldShowBeforeRevertable = revertableProperties.Contains(InteropDependencies.PropertiesPanel.PropertyType.LeftClickScopeShowBefore);
        }
    }
}
