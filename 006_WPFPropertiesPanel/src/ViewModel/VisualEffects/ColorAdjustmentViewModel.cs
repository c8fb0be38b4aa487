/*
 * Keeps the color adjustment effect's brightness, contrast, saturation and ease values and
 * forwards each edit to an IPropertiesPanel for the COLOR_ADJUSTMENT effect. The view holds slider
 * values on a percent-like scale, and each amount setter converts its value to the panel's scale
 * before sending it through a setter obtained from IGetPropertySetterProvider. Revertable flags
 * and ease values come back in through the two Update methods. The lazily built commands ask the
 * panel to revert one amount, all three amounts, or an ease value. Every setter and command shares
 * the one injected panel and setter provider.
 */
using InteropDependencies.Effects;
using InteropDependencies.PropertiesPanel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using WPFCommonFiles;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFPropertiesPanel.Effects;
using WPFPropertiesPanel.Presets;

namespace WPFPropertiesPanel.ViewModel.VisualEffects
{
    /// <summary>
    /// Implements IHistoryFreezerProvider only by exposing the injected HistoryFreezer; nothing in
    /// this class calls it.
    /// </summary>
    public class ColorAdjustmentViewModel : ViewModelBase, IColorAdjustmentViewModel, IHistoryFreezerProvider
    {
        /// <summary>
        /// Receives every value change and revert request made by this view model, always for the
        /// COLOR_ADJUSTMENT effect.
        /// </summary>
        private readonly IPropertiesPanel _propertiesPanel;
        /// <summary>
        /// Queried on each change or revert instead of caching a setter, so each call site picks
        /// its own category: CONTINUOUS_DRAG for amounts, the revert setter for reverts.
        /// </summary>
        private readonly IGetPropertySetterProvider _getPropertySetterProvider;
        public IHistoryFreezer HistoryFreezer { get; }
        public ITimelineSelectionState TimelineSelectionState { get; }

        public IEffectModifier EffectModifier { get; }
        public IBypassableEffectViewModel BypassableEffectViewModel { get; }
        public IPropertiesExpander PropertiesExpander { get; }
        public IPresetableEffectViewModel PresetableEffectViewModel { get; }

        /// <summary>
        /// Every injected dependency is required and a null one throws ArgumentNullException. The
        /// bypass helper and expander are created here rather than injected, and the bypass helper
        /// shares the same panel.
        /// </summary>
        public ColorAdjustmentViewModel(ITimelineSelectionState timelineSelectionState,
            IPropertiesPanel propertiesPanel,
            IGetPropertySetterProvider getPropertySetter,
            IHistoryFreezer historyFreezer,
            IEffectModifier effectModifier,
            IPresetableEffectViewModel presetableEffectViewModel)
        {
            TimelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _getPropertySetterProvider = getPropertySetter ?? throw new ArgumentNullException(nameof(getPropertySetter));
            HistoryFreezer = historyFreezer ?? throw new ArgumentNullException(nameof(historyFreezer));
            EffectModifier = effectModifier ?? throw new ArgumentNullException(nameof(effectModifier));
            PresetableEffectViewModel = presetableEffectViewModel ?? throw new ArgumentNullException(nameof(presetableEffectViewModel));
            BypassableEffectViewModel = new BypassableEffectViewModel(_propertiesPanel, EffectType.COLOR_ADJUSTMENT);
            PropertiesExpander = new PropertiesExpander();
        }

        private double _ColorAdjustmentBrightness;
        /// <summary>
        /// The view value is divided by 100 before it reaches the panel, so 50 becomes 0.5 and -100
        /// becomes -1.0. The panel is called only when SetProperty returns true, so assigning the
        /// current value again sends nothing.
        /// </summary>
        public double ColorAdjustmentBrightness
        {
            get => this._ColorAdjustmentBrightness;
            set
            {
                if (SetProperty(ref this._ColorAdjustmentBrightness, value, () => this.ColorAdjustmentBrightness))
                {
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.COLOR_ADJUSTMENT_BRIGHTNESS_AMOUNT, value / 100, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.CONTINUOUS_DRAG));
                }
            }
        }

        /// <summary>
        /// Set only from UpdateColorAdjustmentRevertableProperties; changing
        /// ColorAdjustmentBrightness does not update it.
        /// </summary>
        private bool _colorAdjustmentBrightnessRevertable;
        public bool ColorAdjustmentBrightnessRevertable
        {
            get => _colorAdjustmentBrightnessRevertable;
            set => SetProperty(ref _colorAdjustmentBrightnessRevertable, value, () => this.ColorAdjustmentBrightnessRevertable);
        }

        private double _ColorAdjustmentContrast;
        /// <summary>
        /// The value is offset by 100 and then divided by 100, so 0 maps to 1.0, 50 to 1.5 and -100
        /// to 0.0. The view's zero is therefore the panel's 1.0, unlike brightness, where zero maps
        /// to 0.
        /// </summary>
        public double ColorAdjustmentContrast
        {
            get => this._ColorAdjustmentContrast;
            set
            {
                if (SetProperty(ref this._ColorAdjustmentContrast, value, () => this.ColorAdjustmentContrast))
                {
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.COLOR_ADJUSTMENT_CONTRAST_AMOUNT, (value + 100) / 100, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.CONTINUOUS_DRAG));
                }
            }
        }

        private bool _colorAdjustmentContrastRevertable;
        public bool ColorAdjustmentContrastRevertable
        {
            get => _colorAdjustmentContrastRevertable;
            set => SetProperty(ref _colorAdjustmentContrastRevertable, value, () => this.ColorAdjustmentContrastRevertable);
        }

        private double _ColorAdjustmentSaturation;
        /// <summary>
        /// Uses the same mapping as contrast: -50 becomes 0.5 and 100 becomes 2.0.
        /// </summary>
        public double ColorAdjustmentSaturation
        {
            get => this._ColorAdjustmentSaturation;
            set
            {
                if (SetProperty(ref this._ColorAdjustmentSaturation, value, () => this.ColorAdjustmentSaturation))
                {
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.COLOR_ADJUSTMENT_SATURATION_AMOUNT, (value + 100) / 100, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.CONTINUOUS_DRAG));
                }
            }
        }

        private bool _colorAdjustmentSaturationRevertable;
        public bool ColorAdjustmentSaturationRevertable
        {
            get => _colorAdjustmentSaturationRevertable;
            set => SetProperty(ref _colorAdjustmentSaturationRevertable, value, () => this.ColorAdjustmentSaturationRevertable);
        }

        private double _ColorAdjustmentEaseIn;
        /// <summary>
        /// The ease value is sent to the panel unscaled. ShowColorAdjustmentEaseInRevertButton is
        /// computed and has no setter, so its change is raised here by hand.
        /// </summary>
        public double ColorAdjustmentEaseIn
        {
            get => this._ColorAdjustmentEaseIn;
            set
            {
                if (SetProperty(ref this._ColorAdjustmentEaseIn, value, () => this.ColorAdjustmentEaseIn))
                {
                    this._propertiesPanel.ChangeEffectEaseIn(EffectType.COLOR_ADJUSTMENT, _ColorAdjustmentEaseIn);
                    this.OnPropertyChanged(() => ShowColorAdjustmentEaseInRevertButton);
                }
            }
        }

        /// <summary>
        /// True for any nonzero ease, negative values included.
        /// </summary>
        public bool ShowColorAdjustmentEaseInRevertButton => ColorAdjustmentEaseIn != 0;

        private double _ColorAdjustmentEaseOut;
        /// <summary>
        /// Works like ColorAdjustmentEaseIn: the value is sent unscaled and the computed ease-out
        /// visibility is raised by hand.
        /// </summary>
        public double ColorAdjustmentEaseOut
        {
            get => this._ColorAdjustmentEaseOut;
            set
            {
                if (SetProperty(ref this._ColorAdjustmentEaseOut, value, () => this.ColorAdjustmentEaseOut))
                {
                    this._propertiesPanel.ChangeEffectEaseOut(EffectType.COLOR_ADJUSTMENT, _ColorAdjustmentEaseOut);
                    this.OnPropertyChanged(() => ShowColorAdjustmentEaseOutRevertButton);
                }
            }
        }

        public bool ShowColorAdjustmentEaseOutRevertButton => ColorAdjustmentEaseOut != 0;

        /// <summary>
        /// Assigns through the property setters, so each value that differs from the current one is
        /// also sent back to the panel through ChangeEffectEaseIn or ChangeEffectEaseOut. Unchanged
        /// values send nothing.
        /// </summary>
        public void UpdateColorAdjustmentEaseInOutProperties(EaseInOutEventArgs args)
        {
            ColorAdjustmentEaseIn = args.ColorAdjustmentEaseIn;
            ColorAdjustmentEaseOut = args.ColorAdjustmentEaseOut;
        }

        /// <summary>
        /// Each flag is true only if its property type is in the sequence, and an empty sequence
        /// clears all three. The sequence is enumerated up to three times, and a null one throws
        /// from LINQ.
        /// </summary>
        public void UpdateColorAdjustmentRevertableProperties(IEnumerable<PropertyType> properties)
        {
            ColorAdjustmentBrightnessRevertable = properties.Contains(PropertyType.COLOR_ADJUSTMENT_BRIGHTNESS_AMOUNT);
            ColorAdjustmentContrastRevertable = properties.Contains(PropertyType.COLOR_ADJUSTMENT_CONTRAST_AMOUNT);
            ColorAdjustmentSaturationRevertable = properties.Contains(PropertyType.COLOR_ADJUSTMENT_SATURATION_AMOUNT);
        }

        /// <summary>
        /// Reverts the three amounts in a single RevertEffect call using the revert setter rather
        /// than a drag setter. The ease values are not in the list, so they keep their current
        /// values.
        /// </summary>
        private void RevertColorAdjustment()
        {
            var revertableProperties = new List<PropertyType>
            {
                PropertyType.COLOR_ADJUSTMENT_BRIGHTNESS_AMOUNT,
                PropertyType.COLOR_ADJUSTMENT_CONTRAST_AMOUNT,
                PropertyType.COLOR_ADJUSTMENT_SATURATION_AMOUNT
            };

            _propertiesPanel.RevertEffect(EffectType.COLOR_ADJUSTMENT, revertableProperties, _getPropertySetterProvider.GetRevertPropertySetter());
        }

        private ICommand _RevertColorAdjustmentCommand;
        /// <summary>
        /// Created on first read and cached in the backing field. The canExecute delegate always
        /// returns true, so the command never disables its button.
        /// </summary>
        public ICommand RevertColorAdjustmentCommand => this._RevertColorAdjustmentCommand
               ?? (this._RevertColorAdjustmentCommand = new RelayCommand(() => RevertColorAdjustment(), () => true));

        private ICommand _RevertColorAdjustmentBrightnessCommand;
        /// <summary>
        /// Reverts brightness in the panel only. The local ColorAdjustmentBrightness value stays
        /// the same until something assigns it again.
        /// </summary>
        public ICommand RevertColorAdjustmentBrightnessCommand => this._RevertColorAdjustmentBrightnessCommand
               ?? (this._RevertColorAdjustmentBrightnessCommand = new RelayCommand(
                    () => _propertiesPanel.RevertPropertyValue(PropertyType.COLOR_ADJUSTMENT_BRIGHTNESS_AMOUNT, _getPropertySetterProvider.GetRevertPropertySetter()),
                    () => true));

        private ICommand _RevertColorAdjustmentContrastCommand;
        /// <summary>
        /// Reverts contrast in the panel only; like brightness, the local value is left unchanged.
        /// </summary>
        public ICommand RevertColorAdjustmentContrastCommand => this._RevertColorAdjustmentContrastCommand
               ?? (this._RevertColorAdjustmentContrastCommand = new RelayCommand(
                    () => _propertiesPanel.RevertPropertyValue(PropertyType.COLOR_ADJUSTMENT_CONTRAST_AMOUNT, _getPropertySetterProvider.GetRevertPropertySetter()),
                    () => true));

        private ICommand _RevertColorAdjustmentSaturationCommand;
        /// <summary>
        /// Reverts saturation in the panel only, with the same revert setter as the other amount
        /// commands.
        /// </summary>
        public ICommand RevertColorAdjustmentSaturationCommand => this._RevertColorAdjustmentSaturationCommand
               ?? (this._RevertColorAdjustmentSaturationCommand = new RelayCommand(
                    () => _propertiesPanel.RevertPropertyValue(PropertyType.COLOR_ADJUSTMENT_SATURATION_AMOUNT, _getPropertySetterProvider.GetRevertPropertySetter()),
                    () => true));

        private ICommand _RevertColorAdjustmentEaseInCommand;
        /// <summary>
        /// Sends 0 straight to the panel instead of assigning ColorAdjustmentEaseIn, so the local
        /// value and ShowColorAdjustmentEaseInRevertButton stay as they are until the setter or
        /// UpdateColorAdjustmentEaseInOutProperties changes them.
        /// </summary>
        public ICommand RevertColorAdjustmentEaseInCommand => this._RevertColorAdjustmentEaseInCommand
               ?? (this._RevertColorAdjustmentEaseInCommand = new RelayCommand(
                    () => this._propertiesPanel.ChangeEffectEaseIn(EffectType.COLOR_ADJUSTMENT, 0),
                    () => true));

        private ICommand _RevertColorAdjustmentEaseOutCommand;
        /// <summary>
        /// Sends 0 for ease out to the panel in the same way, leaving ColorAdjustmentEaseOut and
        /// its button flag unchanged here.
        /// </summary>
        public ICommand RevertColorAdjustmentEaseOutCommand => this._RevertColorAdjustmentEaseOutCommand
               ?? (this._RevertColorAdjustmentEaseOutCommand = new RelayCommand(
                    () => this._propertiesPanel.ChangeEffectEaseOut(EffectType.COLOR_ADJUSTMENT, 0),
                    () => true));
    }
}
