/*
 * Backs the panel section for the right-click settings of the PointerRings effect: colour,
 * opacity, size, width, duration and a tri-state show-before flag. Each value setter stores its
 * value and, when SetProperty returns true, converts it to a double and sends it to
 * IPropertiesPanel. That call uses the setter that IGetPropertySetterProvider returns for the
 * PointerRingsLightCherriesProperties category. Revert commands work the other way and ask the
 * panel to restore one property, the colour triple or all eight types, through the category-free
 * revert setter. UpdateRevertableProperties rebuilds every Is…Revertable flag from a list the
 * caller supplies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.Windows.Media;
using InteropDependencies.Effects;
using InteropDependencies.PropertiesPanel;
using WPFCommonFiles;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.ViewModel;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFPropertiesPanel.Effects;
using WPFPropertiesPanel.Presets;

namespace WPFPropertiesPanel.ViewModel.CursorEffects
{
    /// <summary>
    /// Nothing here reads values back from the panel. Loading panel state into this view model
    /// means calling the public setters, and those also send the value back out whenever
    /// SetProperty returns true.
    /// </summary>
    public class RightClickRingsViewModel : ViewModelBase, IRightClickRingsViewModel
    {
        /// <summary>
        /// Every change and revert call in this class goes to this object; the constructor requires
        /// it to be non-null.
        /// </summary>
        private readonly IPropertiesPanel _propertiesPanel;
        /// <summary>
        /// Supplies the setter objects handed to the panel: a category-specific one for edits and a
        /// category-free one for reverts.
        /// </summary>
        private readonly IGetPropertySetterProvider _getPropertySetterProvider;

        /// <summary>
        /// These fields hold values in the units the UI uses. Each setter converts them on the way
        /// out, so a field can differ from what the panel stores: opacity 40 here is sent as 0.4.
        /// </summary>
        private Color _color;
        private bool _isColorRevertable;
        private double _opacity;
        private bool _isOpacityRevertable;
        private double _size;
        private bool _isSizeRevertable;
        private double _width;
        private bool _isWidthRevertable;
        private double _duration;
        private bool _isDurationRevertable;
        /// <summary>
        /// Null is a legal state here: the ShouldShowBefore setter stores it but sends nothing to
        /// the panel.
        /// </summary>
        private bool? _shouldShowBefore;
        private bool _isShouldShowBeforeRevertable;

        /// <summary>
        /// This service and the next seven properties are only null-checked or built in the
        /// constructor and exposed unchanged as get-only properties; no other member of this class
        /// calls them.
        /// </summary>
        public IEffectModifier EffectModifier { get; }
        public ITimelineSelectionState TimelineSelectionState { get; }
        public Theming.Colors.IThemeColorPaletteFactory ThemeColorPaletteFactory { get; }
        public IColorPickerStateViewModel ColorPickerStateViewModel { get; }
        public IHistoryFreezer HistoryFreezer { get; }
        public IBypassableEffectViewModel BypassableEffectViewModel { get; }
        public IPropertiesExpander PropertiesExpander { get; }
        public IPresetableEffectViewModel PresetableEffectViewModel { get; }

        /// <summary>
        /// Starts as true and is never sent to the panel; only its own setter changes it.
        /// </summary>
        private bool _shouldShowColorSwatch = true;

        /// <summary>
        /// Each dependency is checked in turn, and a null one throws ArgumentNullException naming
        /// that parameter. The two helpers this class owns are created only after every check has
        /// passed.
        /// </summary>
        public RightClickRingsViewModel(
            IPropertiesPanel propertiesPanel,
            IGetPropertySetterProvider getPropertySetterProvider,
            IEffectModifier effectModifier,
            ITimelineSelectionState timelineSelectionState,
            Theming.Colors.IThemeColorPaletteFactory themeColorPaletteFactory,
            IColorPickerStateViewModel colorPickerStateViewModel,
            IHistoryFreezer historyFreezer,
            IPresetableEffectViewModel presetableEffectViewModel)
        {
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _getPropertySetterProvider =
                getPropertySetterProvider ?? throw new ArgumentNullException(nameof(getPropertySetterProvider));
            EffectModifier = effectModifier ?? throw new ArgumentNullException(nameof(effectModifier));
            TimelineSelectionState = timelineSelectionState
                                     ?? throw new ArgumentNullException(nameof(timelineSelectionState));
            ThemeColorPaletteFactory = themeColorPaletteFactory
                                       ?? throw new ArgumentNullException(nameof(themeColorPaletteFactory));
            ColorPickerStateViewModel = colorPickerStateViewModel
                                        ?? throw new ArgumentNullException(nameof(colorPickerStateViewModel));
            HistoryFreezer = historyFreezer ?? throw new ArgumentNullException(nameof(historyFreezer));
            PresetableEffectViewModel =
                presetableEffectViewModel ?? throw new ArgumentNullException(nameof(presetableEffectViewModel));

            // Bound to EffectType.PointerRings, the same effect RevertAll reverts, so bypass and
            // revert-all act on one effect.
            BypassableEffectViewModel =
                new BypassableEffectViewModel(_propertiesPanel, EffectType.PointerRings);
            PropertiesExpander = new PropertiesExpander();
        }

        /// <summary>
        /// Sends the three channels in one call as doubles from 0 to 1. For example, R 255, G 51, B
        /// 0 becomes 1.0, 0.2 and 0.0. Alpha is never part of what is sent.
        /// </summary>
        public Color Color
        {
            get => _color;
            set
            {
                if (SetProperty(ref _color, value))
                {
                    var propertyValues =
                        new Dictionary<PropertyType, double>
                        {
                            {PropertyType.RightClickRippleLightCherriesColorRed, value.R / 255.0},
                            {PropertyType.RightClickRippleLightCherriesColorGreen, value.G / 255.0},
                            {PropertyType.RightClickRippleLightCherriesColorBlue, value.B / 255.0}
                        };
                    // One ChangeEffectDoublePropertyValues call carries all three channels, so
                    // they reach the panel as a single request instead of three.
                    _propertiesPanel.ChangeEffectDoublePropertyValues(
                        propertyValues,
                        _getPropertySetterProvider.GetPropertySetter(
                            WPFCommonFiles.DataTypes.PropertyCategory.PointerRingsLightCherriesProperties));
                }
            }
        }

        public bool ShouldShowColorSwatch
        {
            get => _shouldShowColorSwatch;
            set => SetProperty(ref _shouldShowColorSwatch, value);
        }

        /// <summary>
        /// UpdateRevertableProperties sets this when any of the three colour channels is
        /// revertable. RevertColorCommand can still execute whatever this flag holds.
        /// </summary>
        public bool IsColorRevertable
        {
            get => _isColorRevertable;
            set => SetProperty(ref _isColorRevertable, value);
        }

        /// <summary>
        /// Kept as a percentage and divided by 100 before sending: 40 becomes 0.4 and 100 becomes
        /// 1.0. No clamping happens here, so 150 goes out as 1.5.
        /// </summary>
        public double Opacity
        {
            get => _opacity;
            set
            {
                if (SetProperty(ref _opacity, value))
                {
                    _propertiesPanel.ChangeEffectDoublePropertyValue(
                        PropertyType.RightClickRippleLightCherriesOpacity,
                        _opacity / 100,
                        _getPropertySetterProvider.GetPropertySetter(
                            WPFCommonFiles.DataTypes.PropertyCategory.PointerRingsLightCherriesProperties));
                }
            }
        }

        public bool IsOpacityRevertable
        {
            get => _isOpacityRevertable;
            set => SetProperty(ref _isOpacityRevertable, value);
        }

        /// <summary>
        /// Sent unscaled under its own property type. Width and Duration below follow the same
        /// pattern.
        /// </summary>
        public double Size
        {
            get => _size;
            set
            {
                if (SetProperty(ref _size, value))
                {
                    _propertiesPanel.ChangeEffectDoublePropertyValue(
                        PropertyType.RightClickRippleLightCherriesSize,
                        _size,
                        _getPropertySetterProvider.GetPropertySetter(
                            WPFCommonFiles.DataTypes.PropertyCategory.PointerRingsLightCherriesProperties));
                }
            }
        }

        public bool IsSizeRevertable
        {
            get => _isSizeRevertable;
            set => SetProperty(ref _isSizeRevertable, value);
        }

        /// <summary>
        /// Sent unscaled under RightClickRippleLightCherriesWidth, only when SetProperty returns
        /// true.
        /// </summary>
        public double Width
        {
            get => _width;
            set
            {
                if (SetProperty(ref _width, value))
                {
                    _propertiesPanel.ChangeEffectDoublePropertyValue(
                        PropertyType.RightClickRippleLightCherriesWidth,
                        _width,
                        _getPropertySetterProvider.GetPropertySetter(
                            WPFCommonFiles.DataTypes.PropertyCategory.PointerRingsLightCherriesProperties));
                }
            }
        }

        public bool IsWidthRevertable
        {
            get => _isWidthRevertable;
            set => SetProperty(ref _isWidthRevertable, value);
        }

        /// <summary>
        /// Sent unscaled under RightClickRippleLightCherriesDuration, only when SetProperty returns
        /// true.
        /// </summary>
        public double Duration
        {
            get => _duration;
            set
            {
                if (SetProperty(ref _duration, value))
                {
                    _propertiesPanel.ChangeEffectDoublePropertyValue(
                        PropertyType.RightClickRippleLightCherriesDuration,
                        _duration,
                        _getPropertySetterProvider.GetPropertySetter(
                            WPFCommonFiles.DataTypes.PropertyCategory.PointerRingsLightCherriesProperties));
                }
            }
        }

        public bool IsDurationRevertable
        {
            get => _isDurationRevertable;
            set => SetProperty(ref _isDurationRevertable, value);
        }

        /// <summary>
        /// True is sent as 25 and false as 100. Null is stored, but the panel is not called, so it
        /// keeps its previous value.
        /// </summary>
        public bool? ShouldShowBefore
        {
            get => _shouldShowBefore;
            set
            {
                if (SetProperty(ref _shouldShowBefore, value))
                {
                    // This check is needed because reading .Value on a null bool? throws
                    // InvalidOperationException.
                    if (_shouldShowBefore != null)
                    {
                        _propertiesPanel.ChangeEffectDoublePropertyValue(
                            PropertyType.RightClickRippleLightCherriesShouldShowBefore,
                            _shouldShowBefore.Value ? 25 : 100,
                            _getPropertySetterProvider.GetPropertySetter(
                                WPFCommonFiles.DataTypes.PropertyCategory.PointerRingsLightCherriesProperties));
                    }
                }
            }
        }

        public bool IsShouldShowBeforeRevertable
        {
            get => _isShouldShowBeforeRevertable;
            set => SetProperty(ref _isShouldShowBeforeRevertable, value);
        }

        /// <summary>
        /// Builds a new list of the three channel types on each call. RevertAll, RevertColorCommand
        /// and UpdateRevertableProperties all use it, so they agree on which types make up the
        /// colour.
        /// </summary>
        private IEnumerable<PropertyType> ColorProperties()
        {
            return new List<PropertyType>
                {
                    PropertyType.RightClickRippleLightCherriesColorRed,
                    PropertyType.RightClickRippleLightCherriesColorGreen,
                    PropertyType.RightClickRippleLightCherriesColorBlue
                };
        }

        /// <summary>
        /// Combines five scalar types with the three colour channels, eight in all, and asks the
        /// panel to revert them on EffectType.PointerRings with the revert setter. Concat is
        /// deferred, so nothing is enumerated until the panel reads the sequence.
        /// </summary>
        private void RevertAll()
        {
            var revertablePropertyTypes =
                new List<PropertyType>
                    {
                        PropertyType.RightClickRippleLightCherriesOpacity,
                        PropertyType.RightClickRippleLightCherriesSize,
                        PropertyType.RightClickRippleLightCherriesWidth,
                        PropertyType.RightClickRippleLightCherriesDuration,
                        PropertyType.RightClickRippleLightCherriesShouldShowBefore
                    }
                    .Concat(ColorProperties());

            _propertiesPanel.RevertEffect(
                EffectType.PointerRings,
                revertablePropertyTypes,
                _getPropertySetterProvider.GetRevertPropertySetter());
        }

        #region Commands

        /// <summary>
        /// Each command is created the first time its property is read and is cached here, so every
        /// later read returns the same instance.
        /// </summary>
        private ICommand _revertAllCommand;
        private ICommand _revertColorCommand;
        private ICommand _revertOpacityCommand;
        private ICommand _revertSizeCommand;
        private ICommand _revertWidthCommand;
        private ICommand _revertDurationCommand;
        private ICommand _revertShouldShowBeforeCommand;

        /// <summary>
        /// CanExecute always returns true, so these commands never disable themselves; the
        /// Is…Revertable flags are the only availability signal this class offers.
        /// </summary>
        public ICommand RevertAllCommand => _revertAllCommand
                                            ?? (_revertAllCommand = new RelayCommand(
                RevertAll, () => true));

        /// <summary>
        /// Reverts all three colour channels with one RevertPropertyValues call, not three single
        /// calls.
        /// </summary>
        public ICommand RevertColorCommand => _revertColorCommand
                                              ?? (_revertColorCommand = new RelayCommand(
                                                      () => _propertiesPanel.RevertPropertyValues(
                                                          ColorProperties(),
                                                          _getPropertySetterProvider
                                                              .GetRevertPropertySetter()),
                                                      () => true));

        /// <summary>
        /// None of the revert commands touches the local backing fields. The reverted value appears
        /// here only after something calls the matching setter.
        /// </summary>
        public ICommand RevertOpacityCommand => _revertOpacityCommand
                                                ?? (_revertOpacityCommand = new RelayCommand(
                                                        () => _propertiesPanel.RevertPropertyValue(
                                                            PropertyType
                                                                .RightClickRippleLightCherriesOpacity,
                                                            _getPropertySetterProvider
                                                                .GetRevertPropertySetter()),
                                                        () => true));


        /// <summary>
        /// Same shape as the opacity revert; only the property type differs.
        /// </summary>
        public ICommand RevertSizeCommand => _revertSizeCommand
                                             ?? (_revertSizeCommand = new RelayCommand(
                                                     () => _propertiesPanel.RevertPropertyValue(
                                                         PropertyType
                                                             .RightClickRippleLightCherriesSize,
                                                         _getPropertySetterProvider
                                                             .GetRevertPropertySetter()),
                                                     () => true));

        /// <summary>
        /// Same shape as the opacity revert, targeting the width property type.
        /// </summary>
        public ICommand RevertWidthCommand => _revertWidthCommand
                                              ?? (_revertWidthCommand = new RelayCommand(
                                                      () => _propertiesPanel.RevertPropertyValue(
                                                          PropertyType
                                                              .RightClickRippleLightCherriesWidth,
                                                          _getPropertySetterProvider
                                                              .GetRevertPropertySetter()),
                                                      () => true));

        /// <summary>
        /// Same shape as the opacity revert, targeting the duration property type.
        /// </summary>
        public ICommand RevertDurationCommand => _revertDurationCommand
                                                 ?? (_revertDurationCommand = new RelayCommand(
                                                         () => _propertiesPanel
                                                             .RevertPropertyValue(
                                                                 PropertyType
                                                                     .RightClickRippleLightCherriesDuration,
                                                                 _getPropertySetterProvider
                                                                     .GetRevertPropertySetter()),
                                                         () => true));

        /// <summary>
        /// Reverts the property that the ShouldShowBefore setter writes as 25 or 100;
        /// _shouldShowBefore itself stays unchanged.
        /// </summary>
        public ICommand RevertShouldShowBeforeCommand => _revertShouldShowBeforeCommand
                                                         ?? (_revertShouldShowBeforeCommand =
                                                                 new RelayCommand(
                                                                     () =>
                                                                         _propertiesPanel
                                                                             .RevertPropertyValue(
                                                                                 PropertyType
                                                                                     .RightClickRippleLightCherriesShouldShowBefore,
                                                                                 _getPropertySetterProvider
                                                                                     .GetRevertPropertySetter()),
                                                                     () => true));

        #endregion

        /// <summary>
        /// Rebuilds every flag from scratch, so any type missing from the list makes its flag
        /// false. The input is read once per flag, six times in all, and a null argument throws
        /// ArgumentNullException from LINQ.
        /// </summary>
        public void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties)
        {
            // True when at least one channel is listed. If only Green is listed, the whole colour
            // still counts as revertable.
            IsColorRevertable = revertableProperties.Intersect(ColorProperties()).Any();

            IsOpacityRevertable =
                revertableProperties.Contains(
                    PropertyType.RightClickRippleLightCherriesOpacity);
            IsDurationRevertable =
                revertableProperties.Contains(
                    PropertyType.RightClickRippleLightCherriesDuration);
            IsWidthRevertable =
                revertableProperties.Contains(PropertyType.RightClickRippleLightCherriesWidth);
            IsSizeRevertable =
                revertableProperties.Contains(PropertyType.RightClickRippleLightCherriesSize);
            IsShouldShowBeforeRevertable =
                revertableProperties.Contains(
                    PropertyType.RightClickRippleLightCherriesShouldShowBefore);
        }
    }
}
