/*
 * Keeps the colorize effect's color, amount and ease values and forwards edits to an
 * IPropertiesPanel for the COLORIZE effect. The amount and ease setters send their values to the
 * panel right away. The color is sent only when ChangeColorizeColorCommand runs, split into four
 * channels scaled to the 0 to 1 range. Revertable flags and ease values come back through the
 * Update methods, and the commands revert the amount, the color channels, the whole effect or an
 * ease value. ColorizeColorComponents supplies the channel property types to both the revertable
 * check and the color reverts.
 */
using InteropDependencies.Effects;
using InteropDependencies.PropertiesPanel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.Windows.Media;
using Theming.Colors;
using WPFCommonFiles;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.ViewModel;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFPropertiesPanel.Effects;
using WPFPropertiesPanel.Presets;

namespace WPFPropertiesPanel.ViewModel.VisualEffects
{
    /// <summary>
    /// The color picker state, palette factory and history freezer are only held and exposed here;
    /// this class calls none of them.
    /// </summary>
    public class ColorizeViewModel : ViewModelBase, IColorizeViewModel, IHistoryFreezerProvider
    {
        /// <summary>
        /// Receives every change and revert this view model makes, always for the COLORIZE effect
        /// or its properties.
        /// </summary>
        private readonly IPropertiesPanel _propertiesPanel;
        /// <summary>
        /// Asked for a setter on each call; amount and color edits use CONTINUOUS_DRAG_UNDOABLE,
        /// and reverts use the revert setter.
        /// </summary>
        private readonly IGetPropertySetterProvider _getPropertySetterProvider;

        public ITimelineSelectionState TimelineSelectionState { get; }
        public IColorPickerStateViewModel ColorPickerStateViewModel { get; }
        public IEffectModifier EffectModifier { get; }
        public IThemeColorPaletteFactory ThemeColorPaletteFactory { get; }
        public IBypassableEffectViewModel BypassableEffectViewModel { get; }

        public IPropertiesExpander PropertiesExpander { get; }
        public IPresetableEffectViewModel PresetableEffectViewModel { get; }

        /// <summary>
        /// All eight parameters are required and a null one throws ArgumentNullException. The
        /// bypass helper and expander are built here, and the bypass helper shares the same panel.
        /// </summary>
        public ColorizeViewModel(ITimelineSelectionState timelineSelectionState,
            IPropertiesPanel propertiesPanel,
            IGetPropertySetterProvider getPropertySetter,
            IHistoryFreezer historyFreezer,
            IColorPickerStateViewModel colorPickerStateViewModel,
            IEffectModifier effectModifier,
            IThemeColorPaletteFactory themeColorPaletteFactory,
            IPresetableEffectViewModel presetableEffectViewModel)
        {
            TimelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _getPropertySetterProvider = getPropertySetter ?? throw new ArgumentNullException(nameof(getPropertySetter));
            HistoryFreezer = historyFreezer ?? throw new ArgumentNullException(nameof(historyFreezer));
            ColorPickerStateViewModel = colorPickerStateViewModel ?? throw new ArgumentNullException(nameof(colorPickerStateViewModel));
            EffectModifier = effectModifier ?? throw new ArgumentNullException(nameof(effectModifier));
            ThemeColorPaletteFactory = themeColorPaletteFactory ?? throw new ArgumentNullException(nameof(themeColorPaletteFactory));
            PresetableEffectViewModel = presetableEffectViewModel ?? throw new ArgumentNullException(nameof(presetableEffectViewModel));
            BypassableEffectViewModel = new BypassableEffectViewModel(_propertiesPanel, EffectType.COLORIZE);
            PropertiesExpander = new PropertiesExpander();
        }

        #region IHistoryFreezerProvider Implementation

        public IHistoryFreezer HistoryFreezer { get; }

        #endregion

        /// <summary>
        /// True for any nonzero ease-out, negative values included; ColorizeEaseOut raises its
        /// change because this property has no setter.
        /// </summary>
        public bool ShowColorizeEaseOutRevertButton => ColorizeEaseOut != 0;

        /// <summary>
        /// Follows ColorizeEaseIn the same way and is raised by that setter.
        /// </summary>
        public bool ShowColorizeEaseInRevertButton => ColorizeEaseIn != 0;

        /// <summary>
        /// Set only by UpdateColorizeRevertableProperties, which marks it true when any one color
        /// channel is revertable.
        /// </summary>
        private bool _isColorizeColorRevertable;

        /// <summary>
        /// Gets and sets if the reset button should be active.
        /// </summary>
        public bool IsColorizeColorRevertable
        {
            get => _isColorizeColorRevertable;
            set => SetProperty(ref _isColorizeColorRevertable, value, () => this.IsColorizeColorRevertable);
        }

        private bool _isColorizeAmountRevertable;

        /// <summary>
        /// Gets and sets if the reset button should be active.
        /// </summary>
        public bool IsColorizeAmountRevertable
        {
            get => _isColorizeAmountRevertable;
            set => SetProperty(ref _isColorizeAmountRevertable, value, () => this.IsColorizeAmountRevertable);
        }

        /// <summary>
        /// Starts as green. The setter only stores the color and raises IsColorizeColorRevertable;
        /// it does not send the color to the panel, so ChangeColorizeColorCommand must run
        /// afterwards for the effect to change.
        /// </summary>
        private Color _colorizeColor = Colors.Green;
        public Color ColorizeColor
        {
            get => this._colorizeColor;
            set
            {
                if (this.SetProperty(ref this._colorizeColor, value, () => this.ColorizeColor))
                {
                    OnPropertyChanged(() => IsColorizeColorRevertable);
                }
            }
        }

        /// <summary>
        /// Starts true, and nothing in this class changes it.
        /// </summary>
        private bool _showColorizeColorSwatch = true;
        public bool ShowColorizeColorSwatch
        {
            get => this._showColorizeColorSwatch;
            set => SetProperty(ref this._showColorizeColorSwatch, value, () => this.ShowColorizeColorSwatch);
        }


        private double _colorizeAmount;

        /// <summary>
        /// Divided by 100.0 before sending, so 75 becomes 0.75 and 0 stays 0. The revertable flag's
        /// change is raised here, but its value is only recomputed by
        /// UpdateColorizeRevertableProperties.
        /// </summary>
        public double ColorizeAmount
        {
            get => this._colorizeAmount;
            set
            {
                if (this.SetProperty(ref this._colorizeAmount, value, () => this.ColorizeAmount))
                {
                    this._propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.COLORIZE_AMOUNT, value / 100.0, this._getPropertySetterProvider.GetPropertySetter(PropertyCategory.CONTINUOUS_DRAG_UNDOABLE));
                    this.OnPropertyChanged(() => this.IsColorizeAmountRevertable);
                }
            }
        }

        private double _colorizeEaseIn;
        /// <summary>
        /// The value is sent to the panel unscaled, and the computed ease-in visibility is raised
        /// by hand only when SetProperty returns true.
        /// </summary>
        public double ColorizeEaseIn
        {
            get => this._colorizeEaseIn;
            set
            {
                if (this.SetProperty(ref this._colorizeEaseIn, value, () => this.ColorizeEaseIn))
                {
                    this._propertiesPanel.ChangeEffectEaseIn(EffectType.COLORIZE, _colorizeEaseIn);
                    this.OnPropertyChanged(() => ShowColorizeEaseInRevertButton);
                }
            }
        }

        private double _colorizeEaseOut;
        /// <summary>
        /// Works like ColorizeEaseIn, but for ease out and its revert button.
        /// </summary>
        public double ColorizeEaseOut
        {
            get => this._colorizeEaseOut;
            set
            {
                if (this.SetProperty(ref this._colorizeEaseOut, value, () => this.ColorizeEaseOut))
                {
                    this._propertiesPanel.ChangeEffectEaseOut(EffectType.COLORIZE, _colorizeEaseOut);
                    this.OnPropertyChanged(() => ShowColorizeEaseOutRevertButton);
                }
            }
        }

        /// <summary>
        /// Divides each 0 to 255 channel by 255.0, so 255 gives 1.0, 128 gives about 0.502 and 0
        /// gives 0. All four channels, alpha included, go to the panel in one
        /// ChangeEffectDoublePropertyValues call so they change together.
        /// </summary>
        private void ChangeColorizeColor()
        {
            Dictionary<PropertyType, double> colorDoublePropertyValues = new Dictionary<PropertyType, double>
            {
                { PropertyType.COLORIZE_COLOR_R, this.ColorizeColor.R / 255.0 },
                { PropertyType.COLORIZE_COLOR_G, this.ColorizeColor.G / 255.0 },
                { PropertyType.COLORIZE_COLOR_B, this.ColorizeColor.B / 255.0 },
                { PropertyType.COLORIZE_COLOR_A, this.ColorizeColor.A / 255.0 }
            };
            this._propertiesPanel.ChangeEffectDoublePropertyValues(colorDoublePropertyValues, this._getPropertySetterProvider.GetPropertySetter(PropertyCategory.CONTINUOUS_DRAG_UNDOABLE));
        }

        /// <summary>
        /// The color flag is true if any one of the four channel types is present, so a sequence
        /// holding only COLORIZE_COLOR_A still sets it. The sequence is enumerated twice, and a
        /// null one throws from LINQ.
        /// </summary>
        public void UpdateColorizeRevertableProperties(IEnumerable<PropertyType> revertableProperties)
        {
            IsColorizeColorRevertable = revertableProperties.Intersect(this.ColorizeColorComponents()).Any();
            IsColorizeAmountRevertable = revertableProperties.Contains(PropertyType.COLORIZE_AMOUNT);
        }

        /// <summary>
        /// Assigns through the setters, so each ease value that differs from the current one is
        /// also sent back to the panel. Unchanged values send nothing.
        /// </summary>
        public void UpdateColorizeEaseInOutProperties(EaseInOutEventArgs args)
        {
            ColorizeEaseIn = args.ColorizeEaseIn;
            ColorizeEaseOut = args.ColorizeEaseOut;
        }

        /// <summary>
        /// Builds five property types, amount first and then R, G, B and A, and reverts them in one
        /// RevertEffect call. The ease values are not included.
        /// </summary>
        private void RevertColorize()
        {
            var propertiesToRevert = new List<PropertyType>
            {
                PropertyType.COLORIZE_AMOUNT
            };
            foreach (var property in ColorizeColorComponents())
            {
                propertiesToRevert.Add(property);
            }
            this._propertiesPanel.RevertEffect(EffectType.COLORIZE, propertiesToRevert, this._getPropertySetterProvider.GetRevertPropertySetter());
        }

        /// <summary>
        /// Returns a new list on each call, in R, G, B, A order, so a caller can add to or change
        /// it without affecting other callers.
        /// </summary>
        public List<PropertyType> ColorizeColorComponents()
        {
            return new List<PropertyType>
            {
                PropertyType.COLORIZE_COLOR_R,
                PropertyType.COLORIZE_COLOR_G,
                PropertyType.COLORIZE_COLOR_B,
                PropertyType.COLORIZE_COLOR_A
            };
        }

        private ICommand _changeColorizeColorCommand;
        /// <summary>
        /// The only path in this class that sends ColorizeColor to the panel. It is created on
        /// first read and cached, and it can always execute.
        /// </summary>
        public ICommand ChangeColorizeColorCommand => this._changeColorizeColorCommand
               ?? (this._changeColorizeColorCommand = new RelayCommand(
                () => this.ChangeColorizeColor(),
                () => true));

        private ICommand _revertColorizeCommand;
        public ICommand RevertColorizeCommand => this._revertColorizeCommand
               ?? (this._revertColorizeCommand = new RelayCommand(
                () => RevertColorize(),
                () => true));

        private ICommand _revertColorizeColorCommand;
        /// <summary>
        /// Reverts all four color channels together in one call; ColorizeColor itself is not
        /// changed here.
        /// </summary>
        public ICommand RevertColorizeColorCommand => this._revertColorizeColorCommand
               ?? (this._revertColorizeColorCommand = new RelayCommand(
                    () => this._propertiesPanel.RevertPropertyValues(ColorizeColorComponents(), this._getPropertySetterProvider.GetRevertPropertySetter()),
                    () => true));


        private ICommand _revertColorizeAmountCommand;
        /// <summary>
        /// Reverts only COLORIZE_AMOUNT in the panel and leaves the local ColorizeAmount unchanged.
        /// </summary>
        public ICommand RevertColorizeAmountCommand => this._revertColorizeAmountCommand
               ?? (this._revertColorizeAmountCommand = new RelayCommand(
                        () => this._propertiesPanel.RevertPropertyValue(PropertyType.COLORIZE_AMOUNT, this._getPropertySetterProvider.GetRevertPropertySetter()),
                        () => true));

        private ICommand _revertColorizeEaseInCommand;
        /// <summary>
        /// Asks the panel to revert the ease-in itself instead of passing a value, and leaves
        /// ColorizeEaseIn and its button flag unchanged here.
        /// </summary>
        public ICommand RevertColorizeEaseInCommand => this._revertColorizeEaseInCommand
               ?? (this._revertColorizeEaseInCommand = new RelayCommand(
                    () => this._propertiesPanel.RevertEffectEaseIn(EffectType.COLORIZE),
                    () => true));

        private ICommand _revertColorizeEaseOutCommand;
        /// <summary>
        /// Reverts ease out through the panel in the same way, without touching ColorizeEaseOut.
        /// </summary>
        public ICommand RevertColorizeEaseOutCommand => this._revertColorizeEaseOutCommand
               ?? (this._revertColorizeEaseOutCommand = new RelayCommand(
                    () => this._propertiesPanel.RevertEffectEaseOut(EffectType.COLORIZE),
                    () => true));
    }
}
