/*
 * Holds the panel-side state of the border effect: one colour and one thickness, each with a flag
 * saying whether it can be reverted. Assigning BorderColor or BorderThickness stores the value and
 * then pushes it to the shared IPropertiesPanel. The setter for that push comes from the setter
 * provider under the Visual category. The revertable flags are filled in from outside through
 * UpdateBorderRevertableProperties. The three revert commands send property groups back through
 * the same panel, using the provider's revert setter. The colour is always handled as four
 * separate channel properties, and BorderColorComponents is the single list that the update and
 * revert paths share.
 */
using InteropDependencies.PropertiesPanel;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.ViewModel;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFPropertiesPanel.Effects;
using System.Windows.Media;
using Theming.Colors;
using WPFPropertiesPanel.Presets;

namespace WPFPropertiesPanel.ViewModel.VisualEffects
{
    /// <summary>
    /// Exposes the injected collaborators as get-only properties so bound views can reach them. It
    /// creates its own bypass and expander helpers rather than receiving them.
    /// </summary>
    public class BorderViewModel : ViewModelBase, IBorderViewModel, IHistoryFreezerProvider
    {
        #region Fields

        /// <summary>
        /// Every value change and revert in this class is routed through this panel.
        /// </summary>
        readonly IPropertiesPanel _propertiesPanel;
        /// <summary>
        /// Supplies the setter objects passed alongside each change or revert call. Which setter is
        /// used depends on the property category or on whether the call is a revert.
        /// </summary>
        readonly IGetPropertySetterProvider _getPropertySetterProvider;

        #region Max height items

        /// <summary>
        /// Starts as opaque black. The first assignment of a different colour pushes all four
        /// channels.
        /// </summary>
        Color _borderColor = Colors.Black;
        bool _borderColorRevertable;
        double _borderThickness;
        bool _borderThicknessRevertable;

        #endregion

        #region Other items

        ICommand _revertBorderCommand;
        ICommand _revertBorderColorCommand;
        ICommand _revertBorderThicknessCommand;

        #endregion

        #endregion

        #region Constructor

        /// <summary>
        /// Every dependency is required. A null argument throws ArgumentNullException before any
        /// later field is assigned.
        /// </summary>
        public BorderViewModel(ITimelineSelectionState timelineSelectionState, IPropertiesPanel propertiesPanel,
                               IGetPropertySetterProvider getPropertySetter, IHistoryFreezer historyFreezer, IColorPickerStateViewModel colorPickerStateViewModel,
                               IEffectModifier effectModifier, IThemeColorPaletteFactory themeColorPaletteFactory, IPresetableEffectViewModel presetableEffectViewModel)
        {
            TimelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _getPropertySetterProvider = getPropertySetter ?? throw new ArgumentNullException(nameof(getPropertySetter));
            HistoryFreezer = historyFreezer ?? throw new ArgumentNullException(nameof(historyFreezer));
            ColorPickerStateViewModel = colorPickerStateViewModel ?? throw new ArgumentNullException(nameof(colorPickerStateViewModel));
            EffectModifier = effectModifier ?? throw new ArgumentNullException(nameof(effectModifier));
            ThemeColorPaletteFactory = themeColorPaletteFactory ?? throw new ArgumentNullException(nameof(themeColorPaletteFactory));
            PresetableEffectViewModel = presetableEffectViewModel ?? throw new ArgumentNullException(nameof(presetableEffectViewModel));
            // The bypass view model is tied to the Border effect type here instead of being
            // injected, so each instance has its own.
            BypassableEffectViewModel = new BypassableEffectViewModel(_propertiesPanel, InteropDependencies.Effects.EffectType.Border);
            PropertiesExpander = new PropertiesExpander();
        }

        #endregion

        #region Public Properties

        public IHistoryFreezer HistoryFreezer { get; }

        public ITimelineSelectionState TimelineSelectionState { get; }

        public IEffectModifier EffectModifier { get; }

        public IColorPickerStateViewModel ColorPickerStateViewModel { get; }

        public IThemeColorPaletteFactory ThemeColorPaletteFactory { get; }

        public IBypassableEffectViewModel BypassableEffectViewModel { get; }

        public IPropertiesExpander PropertiesExpander { get; }

        public IPresetableEffectViewModel PresetableEffectViewModel { get; }

        /// <summary>
        /// The getter returns only the locally cached colour. It does not read back from the panel.
        /// </summary>
        public Color BorderColor
        {
            get => _borderColor;
            set
            {
                // Pushes only when SetProperty reports a real change, so assigning the same colour
                // again sends nothing to the panel.
                if (SetProperty(ref _borderColor, value))
                {
                    // Each byte channel is scaled to the range 0 to 1. For example, R=255 gives
                    // 1.0, G=128 gives about 0.502 and A=0 gives 0.0.
                    var setters = new Dictionary<PropertyType, double>
                    {
                        {PropertyType.BorderRed, value.R / 255d},
                        {PropertyType.BorderGreen, value.G / 255d},
                        {PropertyType.BorderBlue, value.B / 255d},
                        {PropertyType.BorderAlpha, value.A / 255d},
                    };

                    // All four channels go in one call, so the panel receives the whole colour
                    // together rather than channel by channel.
                    _propertiesPanel.ChangeEffectDoublePropertyValues(setters, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Visual));
                }
            }
        }

        /// <summary>
        /// Defaults to true. The class itself never changes it, so only outside callers toggle it.
        /// </summary>
        bool _showBorderColorSwatch = true;
        public bool ShowBorderColorSwatch
        {
            get => _showBorderColorSwatch;
            set => SetProperty(ref _showBorderColorSwatch, value);
        }

        public bool BorderColorRevertable
        {
            get => _borderColorRevertable;
            set => SetProperty(ref _borderColorRevertable, value);
        }

        /// <summary>
        /// The thickness is sent unscaled, unlike the chroma key sliders, which divide by 100.
        /// </summary>
        public double BorderThickness
        {
            get => _borderThickness;
            set
            {
                if (SetProperty(ref _borderThickness, value))
                {
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.BorderThickness, value, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Visual));
                }
            }
        }

        public bool BorderThicknessRevertable
        {
            get => _borderThicknessRevertable;
            set => SetProperty(ref _borderThicknessRevertable, value);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// An empty sequence clears both flags. The sequence is enumerated twice, once per flag.
        /// </summary>
        public void UpdateBorderRevertableProperties(IEnumerable<PropertyType> revertableProperties)
        {
            // The colour counts as revertable if any one of its four channels is listed. It does
            // not need all of them.
            BorderColorRevertable = BorderColorComponents().Intersect(revertableProperties).Any();
            BorderThicknessRevertable = revertableProperties.Contains(PropertyType.BorderThickness);
        }

        /// <summary>
        /// Returns a fresh array on each call. The same four-item list drives both the revertable
        /// check and the revert calls.
        /// </summary>
        public IEnumerable<PropertyType> BorderColorComponents() => new[]
        {
           PropertyType.BorderRed,
           PropertyType.BorderGreen,
           PropertyType.BorderBlue,
           PropertyType.BorderAlpha,
        };

        /// <summary>
        /// Reverts the whole effect in one call. This differs from the per-property commands, which
        /// use RevertPropertyValue(s).
        /// </summary>
        void RevertBorder()
        {
            // Produces five properties: thickness first, followed by the four colour channels.
            var propertiesToRevert = new[]
            {
               PropertyType.BorderThickness,
            }.Concat(BorderColorComponents());

            // Passes the Border effect type so the panel reverts this effect as a whole.
            _propertiesPanel.RevertEffect(InteropDependencies.Effects.EffectType.Border, propertiesToRevert, _getPropertySetterProvider.GetRevertPropertySetter());
        }

        /// <summary>
        /// Built lazily on first access and cached, so bindings always get the same command
        /// instance. It can always execute.
        /// </summary>
        public ICommand RevertBorderCommand => _revertBorderCommand
            ?? (_revertBorderCommand = new RelayCommand(RevertBorder,
                                                        () => true));

        /// <summary>
        /// Reverts only the four colour channels and leaves thickness alone.
        /// </summary>
        public ICommand RevertBorderColorCommand => _revertBorderColorCommand
            ?? (_revertBorderColorCommand = new RelayCommand(() => _propertiesPanel.RevertPropertyValues(BorderColorComponents(), _getPropertySetterProvider.GetRevertPropertySetter()),
                                                             () => true));

        /// <summary>
        /// Reverts only the thickness property, through the single-value revert call.
        /// </summary>
        public ICommand RevertBorderThicknessCommand => _revertBorderThicknessCommand
            ?? (_revertBorderThicknessCommand = new RelayCommand(() => _propertiesPanel.RevertPropertyValue(PropertyType.BorderThickness, _getPropertySetterProvider.GetRevertPropertySetter()),
                                                                 () => true));

        #endregion
    }
}
