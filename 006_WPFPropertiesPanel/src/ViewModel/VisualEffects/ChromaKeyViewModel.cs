/*
 * Holds the panel-side state of the chroma key effect: a key colour, four slider values, an invert
 * flag, and a revertable flag for each. Each slider setter stores the value and then pushes it to
 * the shared IPropertiesPanel scaled from percent to a fraction. The push uses the provider setter
 * for the VisualEffects category. The colour follows a separate path: assigning ChromaKeyColor
 * only updates the cached value, and the panel is told only when CommitChromaKeyColorCommand runs.
 * Revertable flags are filled from a list through UpdateChromaKeyRevertableProperties. The revert
 * commands send either the whole effect, the four colour channels, or a single property back
 * through the panel with the revert setter.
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
    /// Mirrors the border view model's constructor and dependencies, but with more properties and a
    /// two-step colour commit.
    /// </summary>
    public class ChromaKeyViewModel : ViewModelBase, IChromaKeyViewModel, IHistoryFreezerProvider
    {
        #region Fields

        readonly IPropertiesPanel _propertiesPanel;
        readonly IGetPropertySetterProvider _getPropertySetterProvider;

        #region Max height items

        /// <summary>
        /// Holds the colour the user is picking. It stays local until CommitChromaKeyColor sends
        /// it.
        /// </summary>
        Color _chromaKeyColor;
        /// <summary>
        /// Cached the same way as the revert commands: it is created on first access and reused.
        /// </summary>
        ICommand _commitChromaKeyColorCommand;
        bool _chromaKeyColorRevertable;
        double _chromaKeyTolerance;
        bool _chromaKeyToleranceRevertable;
        double _chromaKeySoftness;
        bool _chromaKeySoftnessRevertable;
        double _chromaKeyHue;
        bool _chromaKeyHueRevertable;
        double _chromaKeyDefringe;
        bool _chromaKeyDefringeRevertable;
        /// <summary>
        /// Nullable so the view can hold an indeterminate state. A null value is stored but never
        /// sent to the panel.
        /// </summary>
        bool? _chromaKeyInvert;
        bool _chromaKeyInvertRevertable;

        #endregion

        #region Other items

        ICommand _revertChromaKeyCommand;
        ICommand _revertChromaKeyColorCommand;
        ICommand _revertChromaKeyToleranceCommand;
        ICommand _revertChromaKeySoftnessCommand;
        ICommand _revertChromaKeyHueCommand;
        ICommand _revertChromaKeyDefringeCommand;
        ICommand _revertChromaKeyInvertCommand;

        #endregion

        #endregion

        #region Constructor

        /// <summary>
        /// Every dependency is checked for null and throws ArgumentNullException in argument order.
        /// </summary>
        public ChromaKeyViewModel(ITimelineSelectionState timelineSelectionState, IPropertiesPanel propertiesPanel,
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
            // The bypass helper is bound to the ChromaKey effect type and created per instance.
            BypassableEffectViewModel = new BypassableEffectViewModel(_propertiesPanel, InteropDependencies.Effects.EffectType.ChromaKey);
            PropertiesExpander = new PropertiesExpander();
        }

        #endregion

        #region Public Properties

        public IHistoryFreezer HistoryFreezer { get; }

        public ITimelineSelectionState TimelineSelectionState { get; }

        public IColorPickerStateViewModel ColorPickerStateViewModel { get; }

        public IEffectModifier EffectModifier { get; }

        public IThemeColorPaletteFactory ThemeColorPaletteFactory { get; }

        public IBypassableEffectViewModel BypassableEffectViewModel { get; }

        public IPropertiesExpander PropertiesExpander { get; }

        public IPresetableEffectViewModel PresetableEffectViewModel { get; }

        /// <summary>
        /// Assigning only raises change notification. This lets the picker update the colour
        /// repeatedly without a panel call for each change.
        /// </summary>
        public Color ChromaKeyColor
        {
            get => _chromaKeyColor;
            set => SetProperty(ref _chromaKeyColor, value);
        }

        /// <summary>
        /// Starts true. Nothing in this class changes it.
        /// </summary>
        bool _showChromaKeyColorSwatch = true;
        public bool ShowChromaKeyColorSwatch
        {
            get => _showChromaKeyColorSwatch;
            set => SetProperty(ref _showChromaKeyColorSwatch, value);
        }

        /// <summary>
        /// Reads the current ChromaKeyColor at the moment it runs, so the caller must have assigned
        /// the colour before executing the commit command.
        /// </summary>
        void CommitChromaKeyColor()
        {
            // Scales each byte channel to 0 to 1. For example, B=51 becomes 0.2 and A=255 becomes
            // 1.0.
            var setters = new Dictionary<PropertyType, double>
            {
               {PropertyType.ChromaKeyRed, ChromaKeyColor.R / 255d},
               {PropertyType.ChromaKeyGreen, ChromaKeyColor.G / 255d},
               {PropertyType.ChromaKeyBlue, ChromaKeyColor.B / 255d},
               {PropertyType.ChromaKeyAlpha, ChromaKeyColor.A / 255d},
            };

            // Sends all four channels together under the VisualEffects category. The border colour
            // uses the Visual category instead.
            _propertiesPanel.ChangeEffectDoublePropertyValues(setters, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.VisualEffects));
        }

        /// <summary>
        /// Can always execute. It is cached after the first read.
        /// </summary>
        public ICommand CommitChromaKeyColorCommand => _commitChromaKeyColorCommand ?? (_commitChromaKeyColorCommand = new RelayCommand(CommitChromaKeyColor, () => true));

        public bool ChromaKeyColorRevertable
        {
            get => _chromaKeyColorRevertable;
            set => SetProperty(ref _chromaKeyColorRevertable, value);
        }

        /// <summary>
        /// The setter pushes only on a real change, so reassigning the same number does not reach
        /// the panel.
        /// </summary>
        public double ChromaKeyTolerance
        {
            get => _chromaKeyTolerance;
            set
            {
                if (SetProperty(ref _chromaKeyTolerance, value))
                {
                    // Converts the percent-style value to a fraction before sending. For example,
                    // 50 becomes 0.5 and 100 becomes 1.0.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.ChromaKeyTolerance, value / 100, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.VisualEffects));
                }
            }
        }

        public bool ChromaKeyToleranceRevertable
        {
            get => _chromaKeyToleranceRevertable;
            set => SetProperty(ref _chromaKeyToleranceRevertable, value);
        }

        /// <summary>
        /// Uses the same percent-to-fraction scaling and VisualEffects setter as tolerance.
        /// </summary>
        public double ChromaKeySoftness
        {
            get => _chromaKeySoftness;
            set
            {
                if (SetProperty(ref _chromaKeySoftness, value))
                {
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.ChromaKeySoftness, value / 100, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.VisualEffects));
                }
            }
        }

        public bool ChromaKeySoftnessRevertable
        {
            get => _chromaKeySoftnessRevertable;
            set => SetProperty(ref _chromaKeySoftnessRevertable, value);
        }

        /// <summary>
        /// The view model name says Hue, but the value is written to the ChromaKeyHueRange
        /// property. The same mapping is used for revert and for the revertable check.
        /// </summary>
        public double ChromaKeyHue
        {
            get => _chromaKeyHue;
            set
            {
                if (SetProperty(ref _chromaKeyHue, value))
                {
                    // Divided by 100, so 25 is sent as 0.25.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.ChromaKeyHueRange, value / 100, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.VisualEffects));
                }
            }
        }

        public bool ChromaKeyHueRevertable
        {
            get => _chromaKeyHueRevertable;
            set => SetProperty(ref _chromaKeyHueRevertable, value);
        }

        /// <summary>
        /// Scaled like the other sliders: 10 becomes 0.1.
        /// </summary>
        public double ChromaKeyDefringe
        {
            get => _chromaKeyDefringe;
            set
            {
                if (SetProperty(ref _chromaKeyDefringe, value))
                {
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.ChromaKeyDefringe, value / 100, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.VisualEffects));
                }
            }
        }

        public bool ChromaKeyDefringeRevertable
        {
            get => _chromaKeyDefringeRevertable;
            set => SetProperty(ref _chromaKeyDefringeRevertable, value);
        }

        /// <summary>
        /// The local value changes even when it becomes null. Only non-null values are forwarded.
        /// </summary>
        public bool? ChromaKeyInvert
        {
            get => _chromaKeyInvert;
            set
            {
                // The HasValue check prevents reading value.Value on null, so a change to null
                // raises notification but makes no panel call.
                if (SetProperty(ref _chromaKeyInvert, value) && _chromaKeyInvert.HasValue)
                {
                    // The panel stores invert as a double, so true is sent as 1 and false as 0.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.ChromaKeyInvert, value.Value ? 1 : 0, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.VisualEffects));
                }
            }
        }

        public bool ChromaKeyInvertRevertable
        {
            get => _chromaKeyInvertRevertable;
            set => SetProperty(ref _chromaKeyInvertRevertable, value);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// An empty sequence clears all six flags. The sequence is enumerated once per flag.
        /// </summary>
        public void UpdateChromaKeyRevertableProperties(IEnumerable<PropertyType> revertableProperties)
        {
            // The colour flag is set if any of the four channels appears, even just alpha.
            ChromaKeyColorRevertable = ChromaKeyColorComponents().Intersect(revertableProperties).Any();
            ChromaKeyToleranceRevertable = revertableProperties.Contains(PropertyType.ChromaKeyTolerance);
            ChromaKeySoftnessRevertable = revertableProperties.Contains(PropertyType.ChromaKeySoftness);
            ChromaKeyHueRevertable = revertableProperties.Contains(PropertyType.ChromaKeyHueRange);
            ChromaKeyDefringeRevertable = revertableProperties.Contains(PropertyType.ChromaKeyDefringe);
            ChromaKeyInvertRevertable = revertableProperties.Contains(PropertyType.ChromaKeyInvert);
        }

        /// <summary>
        /// Collects every property this view model writes, so the whole effect can be reset in one
        /// RevertEffect call.
        /// </summary>
        void RevertChromaKey()
        {
            // Five scalar properties followed by the four colour channels, nine in total.
            var propertiesToRevert = new[]
            {
               PropertyType.ChromaKeyTolerance,
               PropertyType.ChromaKeySoftness,
               PropertyType.ChromaKeyHueRange,
               PropertyType.ChromaKeyDefringe,
               PropertyType.ChromaKeyInvert,
            }.Concat(ChromaKeyColorComponents());

            // Tags the revert with the ChromaKey effect type and uses the provider's revert
            // setter.
            _propertiesPanel.RevertEffect(InteropDependencies.Effects.EffectType.ChromaKey, propertiesToRevert, _getPropertySetterProvider.GetRevertPropertySetter());
        }

        /// <summary>
        /// Resets the whole effect. It is created once and can always execute.
        /// </summary>
        public ICommand RevertChromaKeyCommand => _revertChromaKeyCommand ?? (_revertChromaKeyCommand = new RelayCommand(RevertChromaKey, () => true));

        /// <summary>
        /// Reverts only the four colour channels as a group.
        /// </summary>
        public ICommand RevertChromaKeyColorCommand => _revertChromaKeyColorCommand
            ?? (_revertChromaKeyColorCommand = new RelayCommand(() => _propertiesPanel.RevertPropertyValues(ChromaKeyColorComponents(), _getPropertySetterProvider.GetRevertPropertySetter()),
                                                                () => true));

        /// <summary>
        /// This command and the ones after it each revert a single property through
        /// RevertPropertyValue with the revert setter.
        /// </summary>
        public ICommand RevertChromaKeyToleranceCommand => _revertChromaKeyToleranceCommand
            ?? (_revertChromaKeyToleranceCommand = new RelayCommand(() => _propertiesPanel.RevertPropertyValue(PropertyType.ChromaKeyTolerance, _getPropertySetterProvider.GetRevertPropertySetter()),
                                                                    () => true));

        public ICommand RevertChromaKeySoftnessCommand => _revertChromaKeySoftnessCommand
            ?? (_revertChromaKeySoftnessCommand = new RelayCommand(() => _propertiesPanel.RevertPropertyValue(PropertyType.ChromaKeySoftness, _getPropertySetterProvider.GetRevertPropertySetter()),
                                                                   () => true));

        public ICommand RevertChromaKeyHueCommand => _revertChromaKeyHueCommand
            ?? (_revertChromaKeyHueCommand = new RelayCommand(() => _propertiesPanel.RevertPropertyValue(PropertyType.ChromaKeyHueRange, _getPropertySetterProvider.GetRevertPropertySetter()),
                                                              () => true));

        public ICommand RevertChromaKeyDefringeCommand => _revertChromaKeyDefringeCommand
            ?? (_revertChromaKeyDefringeCommand = new RelayCommand(() => _propertiesPanel.RevertPropertyValue(PropertyType.ChromaKeyDefringe, _getPropertySetterProvider.GetRevertPropertySetter()),
                                                                   () => true));

        /// <summary>
        /// Reverts the invert flag on the panel side. The local bool? is not touched here.
        /// </summary>
        public ICommand RevertChromaKeyInvertCommand => _revertChromaKeyInvertCommand
            ?? (_revertChromaKeyInvertCommand = new RelayCommand(() => _propertiesPanel.RevertPropertyValue(PropertyType.ChromaKeyInvert, _getPropertySetterProvider.GetRevertPropertySetter()),
                                                                 () => true));

        /// <summary>
        /// Returns a new array on each call. It is shared by commit-independent paths: the
        /// revertable check, full revert and colour revert.
        /// </summary>
        public IEnumerable<PropertyType> ChromaKeyColorComponents() => new[]
        {
           PropertyType.ChromaKeyRed,
           PropertyType.ChromaKeyGreen,
           PropertyType.ChromaKeyBlue,
           PropertyType.ChromaKeyAlpha,
        };

        #endregion
    }
}
