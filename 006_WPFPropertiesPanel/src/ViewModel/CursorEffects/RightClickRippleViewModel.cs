/*
 * Backs the panel section for the PointerRingsSmooth effect's right-click settings: size,
 * intensity, duration and a tri-state show-before flag. Each value setter stores its value and,
 * when SetProperty returns true, sends a double to IPropertiesPanel. That call goes through the
 * setter IGetPropertySetterProvider returns for the PointerRingsSmoothProperties category. The
 * cached revert commands ask the panel to restore one property or all four through the
 * category-free revert setter. UpdateRevertableProperties sets the Is…Revertable flags from a
 * caller-supplied list of property types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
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
    /// The panel is never read back from here. Pushing panel values in means calling the public
    /// setters, which then send each value back out whenever SetProperty returns true.
    /// </summary>
    public class RightClickRippleViewModel : ViewModelBase, IRightClickRippleViewModel
    {
        /// <summary>
        /// Every change and revert call in this class goes to this object; the constructor requires
        /// it to be non-null.
        /// </summary>
        private readonly IPropertiesPanel _propertiesPanel;
        /// <summary>
        /// Gives a category-specific setter for edits and a category-free one for reverts.
        /// </summary>
        private readonly IGetPropertySetterProvider _getPropertySetterProvider;

        private double _size;
        private bool _isSizeRevertable;
        private double _intensity;
        private bool _isIntensityRevertable;
        private double _duration;
        private bool _isDurationRevertable;
        /// <summary>
        /// Null is accepted and stored, but it is never sent to the panel.
        /// </summary>
        private bool? _shouldShowBefore;
        private bool _isShouldShowBeforeRevertable;

        /// <summary>
        /// This service and the next seven properties are only null-checked or built in the
        /// constructor and exposed unchanged as get-only properties.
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
        /// Each dependency is checked in turn, and a null one throws ArgumentNullException with its
        /// parameter name. The owned helpers are created only after all checks pass.
        /// </summary>
        public RightClickRippleViewModel(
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

            // Bound to EffectType.PointerRingsSmooth, the same effect RevertAll reverts.
            BypassableEffectViewModel =
                new BypassableEffectViewModel(_propertiesPanel, EffectType.PointerRingsSmooth);
            PropertiesExpander = new PropertiesExpander();
        }

        /// <summary>
        /// Sent unscaled under RightClickRippleSmoothSize, only when SetProperty returns true.
        /// </summary>
        public double Size
        {
            get => _size;
            set
            {
                if (SetProperty(ref _size, value))
                {
                    _propertiesPanel.ChangeEffectDoublePropertyValue(
                        PropertyType.RightClickRippleSmoothSize,
                        _size,
                        _getPropertySetterProvider.GetPropertySetter(
                            WPFCommonFiles.DataTypes.PropertyCategory.PointerRingsSmoothProperties));
                }
            }
        }

        public bool IsSizeRevertable
        {
            get => _isSizeRevertable;
            set => SetProperty(ref _isSizeRevertable, value);
        }

        /// <summary>
        /// Named Intensity here but written to RightClickRippleSmoothOpacity, unscaled: a value of
        /// 40 is sent as 40. Its revert command and revertable flag use the same property type.
        /// </summary>
        public double Intensity
        {
            get => _intensity;
            set
            {
                if (SetProperty(ref _intensity, value))
                {
                    _propertiesPanel.ChangeEffectDoublePropertyValue(
                        PropertyType.RightClickRippleSmoothOpacity,
                        _intensity,
                        _getPropertySetterProvider.GetPropertySetter(
                            WPFCommonFiles.DataTypes.PropertyCategory.PointerRingsSmoothProperties));
                }
            }
        }

        public bool IsIntensityRevertable
        {
            get => _isIntensityRevertable;
            set => SetProperty(ref _isIntensityRevertable, value);
        }

        /// <summary>
        /// Sent unscaled under RightClickRippleSmoothDuration, only when SetProperty returns true.
        /// </summary>
        public double Duration
        {
            get => _duration;
            set
            {
                if (SetProperty(ref _duration, value))
                {
                    _propertiesPanel.ChangeEffectDoublePropertyValue(
                        PropertyType.RightClickRippleSmoothDuration,
                        _duration,
                        _getPropertySetterProvider.GetPropertySetter(
                            WPFCommonFiles.DataTypes.PropertyCategory.PointerRingsSmoothProperties));
                }
            }
        }

        public bool IsDurationRevertable
        {
            get => _isDurationRevertable;
            set => SetProperty(ref _isDurationRevertable, value);
        }

        /// <summary>
        /// Writes to RightClickRippleSmoothShouldBeUnder, sending true as 25 and false as 100. Null
        /// is stored, but the panel is not called and keeps its previous value.
        /// </summary>
        public bool? ShouldShowBefore
        {
            get => _shouldShowBefore;
            set
            {
                if (SetProperty(ref _shouldShowBefore, value))
                {
                    // Guards the .Value read, which would throw InvalidOperationException on a
                    // null bool?.
                    if (_shouldShowBefore != null)
                    {
                        _propertiesPanel.ChangeEffectDoublePropertyValue(
                            PropertyType.RightClickRippleSmoothShouldBeUnder,
                            _shouldShowBefore.Value ? 25 : 100,
                            _getPropertySetterProvider.GetPropertySetter(
                                WPFCommonFiles.DataTypes.PropertyCategory.PointerRingsSmoothProperties));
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
        /// Lists exactly the four property types the setters write and asks the panel to revert
        /// them on EffectType.PointerRingsSmooth with the revert setter. A property added to this
        /// class must also be added here, or Revert All will skip it.
        /// </summary>
        private void RevertAll()
        {
            var revertablePropertyTypes =
                new List<PropertyType>
                    {
                        PropertyType.RightClickRippleSmoothSize,
                        PropertyType.RightClickRippleSmoothOpacity,
                        PropertyType.RightClickRippleSmoothDuration,
                        PropertyType.RightClickRippleSmoothShouldBeUnder
                    };

            _propertiesPanel.RevertEffect(
                EffectType.PointerRingsSmooth,
                revertablePropertyTypes,
                _getPropertySetterProvider.GetRevertPropertySetter());
        }

        #region Commands

        /// <summary>
        /// Each command is built the first time its property is read and cached here, so every
        /// later read returns the same instance.
        /// </summary>
        private ICommand _revertAllCommand;
        private ICommand _revertSizeCommand;
        private ICommand _revertIntensityCommand;
        private ICommand _revertDurationCommand;
        private ICommand _revertShouldShowBeforeCommand;

        /// <summary>
        /// CanExecute always returns true; only the Is…Revertable flags tell the UI whether a
        /// revert would change anything.
        /// </summary>
        public ICommand RevertAllCommand => _revertAllCommand
                                            ?? (_revertAllCommand = new RelayCommand(
                RevertAll, () => true));

        /// <summary>
        /// None of the revert commands updates the local backing fields. A reverted value shows
        /// here only after the matching setter is called.
        /// </summary>
        public ICommand RevertSizeCommand => _revertSizeCommand
                                             ?? (_revertSizeCommand = new RelayCommand(
                                                     () => _propertiesPanel.RevertPropertyValue(
                                                         PropertyType.RightClickRippleSmoothSize,
                                                         _getPropertySetterProvider
                                                             .GetRevertPropertySetter()),
                                                     () => true));

        /// <summary>
        /// Reverts RightClickRippleSmoothOpacity, the type the Intensity setter writes.
        /// </summary>
        public ICommand RevertIntensityCommand => _revertIntensityCommand
                                                  ?? (_revertIntensityCommand = new RelayCommand(
                                                          () => _propertiesPanel
                                                              .RevertPropertyValue(
                                                                  PropertyType
                                                                      .RightClickRippleSmoothOpacity,
                                                                  _getPropertySetterProvider
                                                                      .GetRevertPropertySetter()),
                                                          () => true));

        /// <summary>
        /// Same shape as the size revert, targeting the duration property type.
        /// </summary>
        public ICommand RevertDurationCommand => _revertDurationCommand
                                                 ?? (_revertDurationCommand = new RelayCommand(
                                                         () => _propertiesPanel
                                                             .RevertPropertyValue(
                                                                 PropertyType
                                                                     .RightClickRippleSmoothDuration,
                                                                 _getPropertySetterProvider
                                                                     .GetRevertPropertySetter()),
                                                         () => true));

        /// <summary>
        /// Reverts RightClickRippleSmoothShouldBeUnder, the type the ShouldShowBefore setter writes
        /// as 25 or 100.
        /// </summary>
        public ICommand RevertShouldShowBeforeCommand => _revertShouldShowBeforeCommand
                                                         ?? (_revertShouldShowBeforeCommand =
                                                                 new RelayCommand(
                                                                     () =>
                                                                         _propertiesPanel
                                                                             .RevertPropertyValue(
                                                                                 PropertyType
                                                                                     .RightClickRippleSmoothShouldBeUnder,
                                                                                 _getPropertySetterProvider
                                                                                     .GetRevertPropertySetter()),
                                                                     () => true));

        #endregion

        /// <summary>
        /// Rebuilds all four flags from scratch, so any type missing from the list makes its flag
        /// false. The input is read once per flag, and a null argument throws ArgumentNullException
        /// from LINQ.
        /// </summary>
        public void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties)
        {
            IsSizeRevertable =
                revertableProperties.Contains(
                    PropertyType.RightClickRippleSmoothSize);
            // Checks the opacity type because that is what Intensity writes to, so this flag
            // tracks the Intensity control.
            IsIntensityRevertable =
                revertableProperties.Contains(
                    PropertyType.RightClickRippleSmoothOpacity);
            IsDurationRevertable =
                revertableProperties.Contains(
                    PropertyType.RightClickRippleSmoothDuration);
            IsShouldShowBeforeRevertable =
                revertableProperties.Contains(
                    PropertyType.RightClickRippleSmoothShouldBeUnder);
        }
    }
}
